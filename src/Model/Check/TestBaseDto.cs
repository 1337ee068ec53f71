using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// Base of every check's model. TestStarted switches the check page from its introduction to
    /// the running test.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class TestBaseDto : BaseDto
    {
        private bool _testStarted;
        public bool TestStarted
        {
            get { return _testStarted; }
            set
            {
                SetProperty(ref _testStarted, value);
            }
        }
    }
}

using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// Numbers holds the digits the user heard and typed, in order.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SpeakerDto : TestBaseDto
    {
        private string _numbers;
        public string Numbers
        {
            get { return _numbers; }
            set
            {
                SetProperty(ref _numbers, value);
            }
        }

        /// <summary>
        /// The digits typed, e.g. "2415"; empty when nothing was typed.
        /// </summary>
        public override string ToString()
        {
            return Numbers ?? string.Empty;
        }
    }
}

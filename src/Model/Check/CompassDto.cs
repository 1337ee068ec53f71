/*
 * Carries one double, North, set through the inherited SetProperty. It cannot be null, so it is
 * always serialized, as 0 when unset.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CompassDto : TestBaseDto
    {
        private double _north;
        public double North
        {
            get { return _north; }
            set
            {
                SetProperty(ref _north, value);
            }
        }
    }
}

/*
 * Describes a device type with three strings, Name, Explanation and LocalizationKey, and derives
 * from BaseDto instead of TestBaseDto like the check DTOs do. Each setter goes through the
 * inherited SetProperty, and because all three properties are strings, any one left null is left
 * out of the JSON.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Device
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class DeviceTypeDto : BaseDto
    {
        private string _name;
        public string Name
        {
            get { return _name; }
            set
            {
                SetProperty(ref _name, value);
            }
        }
        private string _explanation;
        public string Explanation
        {
            get { return _explanation; }
            set
            {
                SetProperty(ref _explanation, value);
            }
        }
        private string _localizationKey;
        public string LocalizationKey
        {
            get { return _localizationKey; }
            set
            {
                SetProperty(ref _localizationKey, value);
            }
        }
    }
}

/*
 * Describes a kind of device information by a name and an explanation. It also holds a
 * LocalizationKey string alongside the stored text, and adds no validation of its own.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Device
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class DeviceInfoTypeDto : BaseDto
    {
        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        private string _explanation;
        public string Explanation
        {
            get => _explanation;
            set => SetProperty(ref _explanation, value);
        }

        private string _localizationKey;
        public string LocalizationKey
        {
            get => _localizationKey;
            set => SetProperty(ref _localizationKey, value);
        }
    }
}

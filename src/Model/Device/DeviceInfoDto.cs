/*
 * Holds one recorded piece of device information for a user: the UserId, a numeric
 * DeviceInfoTypeId and the value as a string, so every kind of information shares this single
 * shape.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Device
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class DeviceInfoDto : BaseDto
    {
        private string _userId;
        public string UserId
        {
            get => _userId;
            set => SetProperty(ref _userId, value);
        }
        private int _deviceInfoTypeId;
        public int DeviceInfoTypeId
        {
            get => _deviceInfoTypeId;
            set => SetProperty(ref _deviceInfoTypeId, value);
        }
        private string _value;
        public string Value
        {
            get => _value;
            set => SetProperty(ref _value, value);
        }


    }
}

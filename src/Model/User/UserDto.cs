/*
 * Holds a user's username, token and validation code. Its first two fields match TokenDto's, but
 * this is a separate class that adds ValidationCode.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.User
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UserDto : BaseDto
    {
        private string _username;
        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }
        private string _token;
        public string Token
        {
            get => _token;
            set => SetProperty(ref _token, value);
        }
        private string _validationCode;
        public string ValidationCode
        {
            get => _validationCode;
            set => SetProperty(ref _validationCode, value);
        }
    }
}

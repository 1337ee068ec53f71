/*
 * Carries the data for a registration: a phone number, a website type id and a country.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.User
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class RegisterDto : BaseDto
    {
        private string _phoneNumber;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }
        private int _websiteTypeId;
        public int WebsiteTypeId
        {
            get => _websiteTypeId;
            set => SetProperty(ref _websiteTypeId, value);
        }
        private string _country;
        public string Country
        {
            get => _country;
            set => SetProperty(ref _country, value);
        }

        public override bool Validate(int step = 0)
        {
            // Only PhoneNumber is required; Country and WebsiteTypeId are not checked. A blank
            // number throws AMException with a message key instead of returning false, so the
            // caller must catch it.
            if (string.IsNullOrWhiteSpace(PhoneNumber))
            {
                throw new AMException(AppResources.PleaseEnterAllInformation);
            }

            // Returns true directly rather than calling base.Validate.
            return true;
        }
    }
}

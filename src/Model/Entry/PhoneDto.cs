/*
 * Holds a phone number with its area and country codes. Validate strips formatting characters
 * through CleanPhone. On a blank result it shows an error dialog through the AlertService resolved
 * from the app container and returns false. Unlike CodeDto and RegisterDto, the caller sees only a
 * boolean here, never an exception.
 */
using ZalriVo.DeviceCheck.Model.General.Dialog;
using ZalriVo.DeviceCheck.Services;
using ZalriVo.DeviceCheck.Views;
using Newtonsoft.Json;
using Prism;
using System;

namespace ZalriVo.DeviceCheck.Model.Entry
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class PhoneDto : BaseDto
    {
        private string _phone;
        /// <summary>
		/// Gets or sets the Phone
		/// </summary>
		/// <value>The phone.</value>
		public string Phone
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }
        private string _areaCode;
        /// <summary>
        /// Gets or sets the AreaCode
        /// </summary>
        /// <value>The AreaCode.</value>
        public string AreaCode
        {
            get => _areaCode;
            set => SetProperty(ref _areaCode, value);
        }
        private string _countryCode;
        /// <summary>
        /// Gets or sets the countryCode
        /// </summary>
        /// <value>The countryCode.</value>
        public string CountryCode
        {
            get => _countryCode;
            set => SetProperty(ref _countryCode, value);
        }

        /// <summary>
        /// Removes only parentheses, dashes and spaces; for example, "(555) 123-45" becomes
        /// "55512345". Other characters such as "+" or "." are kept. The result is null when Phone
        /// is null.
        /// </summary>
        public string CleanPhone()
        {
            return _phone?
                    .Replace("(", "")?
                    .Replace(")", "")
                    .Replace("-", "")
                    .Replace(" ", "");
        }

        public override bool Validate(int step = 0)
        {
            try
            {
                // The second check catches input made only of formatting characters, such as
                // "()-". That input is not whitespace, yet it cleans to an empty string.
                if (string.IsNullOrWhiteSpace(Phone) ||
               string.IsNullOrWhiteSpace(CleanPhone()))
                {
                    // The exception is thrown and caught within this method, so both blank cases
                    // share one dialog path. Its message is passed through
                    // LocalizeService.Localize in the handler.
                    throw new AMException(AppResources.PleaseEnterAllInformation);
                }
            }
            catch (AMException ex)
            {
                ((AlertService)App.Current.Container.Resolve(typeof(AlertService)))
                    .ShowDialog(new DialogDto
                    {
                        Title = LocalizeService.Localize(AppResources.Error),
                        DialogIconTypeId = "5",
                        Message = LocalizeService.Localize(ex.Message)
                    });
                // Returns false after the dialog. The AlertService is resolved from the container
                // again on each failure.
                return false;
            }
            return true;

        }
    }
}

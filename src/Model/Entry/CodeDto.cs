/*
 * Holds a four-digit entry code as four separate string fields, one per digit. Validate requires
 * all four to be non-blank, and ToString joins them in order into a single string.
 */
using Newtonsoft.Json;
using System;

namespace ZalriVo.DeviceCheck.Model.Entry
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CodeDto : BaseDto
    {
        private string _firstDigit;
        public string FirstDigit
        {
            get => _firstDigit;
            set => SetProperty(ref _firstDigit, value);
        }
        private string _secondDigit;
        public string SecondDigit
        {
            get => _secondDigit;
            set => SetProperty(ref _secondDigit, value);
        }
        private string _thirdDigit;
        public string ThirdDigit
        {
            get => _thirdDigit;
            set => SetProperty(ref _thirdDigit, value);
        }
        private string _fourthDigit;
        public string FourthDigit
        {
            get => _fourthDigit;
            set => SetProperty(ref _fourthDigit, value);
        }
        /// <summary>
        /// A blank digit throws a plain Exception carrying a message key, not AMException, so
        /// handlers that catch only AMException will not see it.
        /// </summary>
        public override bool Validate(int step = 0)
        {
            // A field holding only whitespace counts as blank. The length and content of each
            // field are not checked, so a field holding "12" or a letter passes.
            if (string.IsNullOrWhiteSpace(FirstDigit) || string.IsNullOrWhiteSpace(SecondDigit)
                || string.IsNullOrWhiteSpace(ThirdDigit) || string.IsNullOrWhiteSpace(FourthDigit))
            {
                throw new Exception(AppResources.PleaseEnterAllInformation);
            }

            return base.Validate(step);
        }

        public override string ToString()
        {
            // Joins the fields in order with no separators, and a null field contributes nothing.
            // For example, "1", "2", "3", "4" gives "1234".
            return $"{FirstDigit}{SecondDigit}{ThirdDigit}{FourthDigit}";
        }
    }
}

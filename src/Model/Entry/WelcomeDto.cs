/*
 * Carries the content of a welcome screen: an animation path plus header and explanation text. It
 * adds no validation beyond the base, so any of the three strings may be null.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Entry
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class WelcomeDto : BaseDto
    {
        private string _animationPath;
        public string AnimationPath
        {
            get => _animationPath;
            set => SetProperty(ref _animationPath, value);
        }
        private string _header;
        public string Header
        {
            get => _header;
            set => SetProperty(ref _header, value);
        }

        private string _explanation;
        public string Explanation
        {
            get => _explanation;
            set => SetProperty(ref _explanation, value);
        }
    }
}

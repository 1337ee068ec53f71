/*
 * Carries the start screen's data, which is only a background image reference held as a string.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Entry
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class StartDto : BaseDto
    {
        private string _backgroundImage;
        public string BackgroundImage
        {
            get => _backgroundImage;
            set => SetProperty(ref _backgroundImage, value);
        }

    }
}

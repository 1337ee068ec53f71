/*
 * Wraps a single image reference in the Display string, so an image can travel as a data object.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.General
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ImageDto : BaseDto
    {
        private string _display;
        public string Display
        {
            get => _display;
            set => SetProperty(ref _display, value);
        }
    }
}

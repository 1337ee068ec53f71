/*
 * Records the Up, Down and Power buttons on top of TestBaseDto, each as a bool paired with a
 * string image property. Every setter goes through the inherited SetProperty.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ButtonsDto : TestBaseDto
    {
        /// <summary>
        /// The bools are always serialized and are false until set, while an image string left null
        /// is dropped by the null-ignoring attribute on the class.
        /// </summary>
        private bool _up;
        public bool Up
        {
            get { return _up; }
            set
            {
                SetProperty(ref _up, value);
            }
        }
        /// <summary>
        /// UpImage, DownImage and PowerImage are independent of their bools, so setting one never
        /// changes the other.
        /// </summary>
        private string _upImage;
        public string UpImage
        {
            get { return _upImage; }
            set
            {
                SetProperty(ref _upImage, value);
            }
        }
        private bool _down;
        public bool Down
        {
            get { return _down; }
            set
            {
                SetProperty(ref _down, value);
            }
        }
        private string _downImage;
        public string DownImage
        {
            get { return _downImage; }
            set
            {
                SetProperty(ref _downImage, value);
            }
        }
        private bool _power;
        public bool Power
        {
            get { return _power; }
            set
            {
                SetProperty(ref _power, value);
            }
        }
        private string _powerImage;
        public string PowerImage
        {
            get { return _powerImage; }
            set
            {
                SetProperty(ref _powerImage, value);
            }
        }
    }
}

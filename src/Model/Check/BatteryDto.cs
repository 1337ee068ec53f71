/*
 * Adds a string Progress and a bool ChargerDedected to TestBaseDto, and both are set through the
 * inherited SetProperty.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class BatteryDto : TestBaseDto
    {
        /// <summary>
        /// If Progress is left null it is omitted from the JSON, while ChargerDedected is always
        /// written and is false by default.
        /// </summary>
        private string _progress;
        public string Progress
        {
            get { return _progress; }
            set
            {
                SetProperty(ref _progress, value);
            }
        }
        private bool _chargerDedected;
        public bool ChargerDedected
        {
            get { return _chargerDedected; }
            set
            {
                SetProperty(ref _chargerDedected, value);
            }
        }
    }
}

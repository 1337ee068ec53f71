/*
 * Carries X, Y and Z float readings on top of TestBaseDto, and each setter goes through the
 * inherited SetProperty. The null-ignoring JSON setting can never drop them because a float is
 * never null, so an unset axis serializes as 0.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class AccelerometerDto : TestBaseDto
    {
        private float _x;
        public float X
        {
            get { return _x; }
            set
            {
                SetProperty(ref _x, value);
            }
        }
        private float _y;
        public float Y
        {
            get { return _y; }
            set
            {
                SetProperty(ref _y, value);
            }
        }
        private float _z;
        public float Z
        {
            get { return _z; }
            set
            {
                SetProperty(ref _z, value);
            }
        }
    }
}

/*
 * Holds X, Y and Z float values on top of TestBaseDto, and each setter passes through the
 * inherited SetProperty. Floats cannot be null, so the null-ignoring attribute never removes an
 * axis, and an unset one is written as 0.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class GyroscopeDto : TestBaseDto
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

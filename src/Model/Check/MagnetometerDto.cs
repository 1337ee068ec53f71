using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// Adds nothing to TestBaseDto; the type alone names the magnetometer test.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class MagnetometerDto : TestBaseDto
    {

    }
}

using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// Adds nothing to TestBaseDto; the type alone names the proximity test.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ProximityDto : TestBaseDto
    {

    }
}

using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// Adds nothing to TestBaseDto; the type alone names the haptic feedback test.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class HapticDto : TestBaseDto
    {

    }
}

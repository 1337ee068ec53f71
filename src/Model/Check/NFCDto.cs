using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// Adds nothing to TestBaseDto; the type alone names the NFC test.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class NFCDto : TestBaseDto
    {

    }
}

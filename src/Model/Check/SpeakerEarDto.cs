using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.Check
{
    /// <summary>
    /// The same digits as SpeakerDto, heard through the ear speaker.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SpeakerEarDto : SpeakerDto
    {

    }
}

/*
 * A payload type with only the base fields, usable where Request or Response needs a type argument
 * but no data.
 */
using Newtonsoft.Json;

namespace ZalriVo.DeviceCheck.Model.General
{
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class EmptyDto : BaseDto
    {

    }
}

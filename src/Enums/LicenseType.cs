/*
 * License types written to JSON as camelCase EnumMember strings. PolicyFailAction treats Any as a
 * wildcard that matches any configured type and ranks it below exact matches.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CertifiedVersionEngine.DataModel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LicenseType
    {
        [EnumMember(Value = "any")]
        Any,

        [EnumMember(Value = "term")]
        Term,

        [EnumMember(Value = "perpetualOnMaintenance")]
        PerpetualOnMaintenance,

        [EnumMember(Value = "perpetualOffMaintenance")]
        PerpetualOffMaintenance,
    }
}

/*
 * Two channels that JSON carries as the lowercase strings "dev" and "release" instead of integers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CertifiedVersionEngine.DataModel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Channel
    {
        [EnumMember(Value = "dev")]
        Dev,

        [EnumMember(Value = "release")]
        Release,
    }
}

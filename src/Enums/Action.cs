/*
 * Lists three actions that Newtonsoft.Json reads and writes as the lowercase strings in each
 * EnumMember attribute, not as integers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CertifiedVersionEngine.DataModel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum Action
    {
        [EnumMember(Value = "allow")]
        Allow,

        [EnumMember(Value = "warn")]
        Warn,

        [EnumMember(Value = "block")]
        Block,
    }
}

/*
 * License models written to JSON as camelCase EnumMember strings. PolicyFailAction treats Any as a
 * wildcard when it filters and ranks procedures.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CertifiedVersionEngine.DataModel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LicenseModel
    {
        [EnumMember(Value = "any")]
        Any,

        [EnumMember(Value = "subscription")]
        Subscription,

        [EnumMember(Value = "questKey")]
        QuestKey,

        [EnumMember(Value = "licenseValidator")]
        LicenseValidator,
    }
}

/*
 * Two members that JSON writes and reads as the camelCase strings "appInstance" and "ruleInstance"
 * instead of integers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CertifiedVersionEngine.DataModel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum NagType
    {
        [EnumMember(Value = "appInstance")]
        AppInstance,
        
        [EnumMember(Value = "ruleInstance")]
        RuleInstance,
    }
}

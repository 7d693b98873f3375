/*
 * Only Windows is listed, and JSON carries the member name unchanged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace CertifiedVersionEngine.DataModel.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OperatingSystemWorkflow
    {
        Windows,
    }
}

using CertifiedVersionEngine.DataModel.Enums;
using Newtonsoft.Json;

namespace CertifiedVersionEngine.DataModel.RulesEngine
{
    /// <summary>
    /// One fail procedure, matched by PolicyFailAction on license model and license type.
    /// </summary>
    public class PolicyProcedure
    {
        [JsonProperty(PropertyName = "licenseModel")]
        public LicenseModel LicenseModel { get; set; }

        [JsonProperty(PropertyName = "licenseType")]
        public LicenseType LicenseType { get; set; }
    }
}

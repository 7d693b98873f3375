using System.Collections.Generic;
using Newtonsoft.Json;

namespace CertifiedVersionEngine.DataModel.RulesEngine
{
    /// <summary>
    /// The fail procedures of one rule, read from the JSON string under
    /// Constants.PolicyFailActionContext in the rule's OnFailure context.
    /// </summary>
    public class PolicyProcedures
    {
        [JsonProperty(PropertyName = "procedures")]
        public IEnumerable<PolicyProcedure> Procedures { get; set; }
    }
}

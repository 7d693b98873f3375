using CertifiedVersionEngine.DataModel.Enums;

namespace CertifiedVersionEngine.DataModel.Validators
{
    /// <summary>
    /// Workflow names must be DatabaseServerWorkflow member names.
    /// </summary>
    public class ValidateDatabaseServerPolicyAttribute : ValidatePolicyAttribute
    {
        public ValidateDatabaseServerPolicyAttribute() :
            base(typeof(DatabaseServerWorkflow))
        {
        }
    }
}

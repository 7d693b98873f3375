using CertifiedVersionEngine.DataModel.Enums;

namespace CertifiedVersionEngine.DataModel.Validators
{
    /// <summary>
    /// Workflow names must be DatabaseClientWorkflow member names.
    /// </summary>
    public class ValidateDatabaseClientPolicyAttribute : ValidatePolicyAttribute
    {
        public ValidateDatabaseClientPolicyAttribute() :
            base(typeof(DatabaseClientWorkflow))
        {
        }
    }
}

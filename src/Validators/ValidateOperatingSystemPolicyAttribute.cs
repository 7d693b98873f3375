using CertifiedVersionEngine.DataModel.Enums;

namespace CertifiedVersionEngine.DataModel.Validators
{
    /// <summary>
    /// Workflow names must be OperatingSystemWorkflow member names.
    /// </summary>
    public class ValidateOperatingSystemPolicyAttribute : ValidatePolicyAttribute
    {
        public ValidateOperatingSystemPolicyAttribute() :
            base(typeof(OperatingSystemWorkflow))
        {
        }
    }
}

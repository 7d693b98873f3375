/*
 * Shared literals: a lowercase GUID pattern, validation error texts and the PolicyFail action name
 * and context key. Texts with {0} or {1} placeholders are filled in by string.Format.
 */
namespace CertifiedVersionEngine.DataModel.Utils
{
    public static class Constants
    {
        /// <summary>
        /// (?-i) turns case-insensitivity off for the rest of the pattern, so uppercase hex fails
        /// even if IgnoreCase is set. The anchors require exactly 8-4-4-4-12 digits.
        /// </summary>
        public const string GuidRegEx =
            @"(?-i)^[a-f0-9]{8}(-[a-f0-9]{4}){3}-[a-f0-9]{12}$";

        public const string ProductIdRegExErrorMessage =
            @"'ProductId' must be a lowercase hexidecimal UUID, 32-digits, separated by hypens, and not enclosed in braces, e.g. 00000000-0000-0000-0000-000000000000";

        public const string PolicyRuleUuidErrorMessage =
            @"'Procedures' must not contain duplicate rule uuid's within the same policy";

        public const string ProceduresDefaultLicenseTypeErrorMessage =
            @"'Procedures' must have a default procedure, i.e. one where LicenseModel = Any and LicenseType = Any";

        public const string ProceduresDistinctLicenseTypesErrorMessage =
            @"'Procedures' must not contain duplicate entries for any license model and license type combination";

        /// <summary>
        /// {0} is the workflow name that was given and {1} is the list of allowed names.
        /// </summary>
        public const string InvalidWorkflowName = "'WorkflowName' \"{0}\" must be one of \"{1}\"";

        public const string NoWorkflowsErrorMessage = "'{0}' cannot be null or empty";

        public const string NoRulesErrorMessage = "Workflow 'Rules' cannot be null or empty";

        public const string WindowsMajorVersionNumberRangeErrorMessage =
            @"'MajorVersionNumber' must be greater than or equal to 5";

        /// <summary>
        /// PolicyFailAction.GetActionName and GetContextName return the same two strings.
        /// </summary>
        public const string PolicyFailActionName = "PolicyFail";
        
        public const string PolicyFailActionContext = "policyFailProcedures";
    }
}

/*
 * Base for the attributes on each policy section, each of which passes in the enum whose member
 * names are the allowed workflow names. IsValid runs its checks in a fixed order and returns at
 * the first failure, so at most one message is produced per property. The checks are: the list is
 * not empty; each workflow name is allowed; each workflow has rules; and for each rule whose
 * failure action is PolicyFail, the procedures parsed from its context JSON include an Any/Any
 * default and repeat no pair. Fail lets an ErrorMessage set on the attribute replace every
 * specific message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CertifiedVersionEngine.DataModel.Enums;
using CertifiedVersionEngine.DataModel.RulesEngine;
using CertifiedVersionEngine.DataModel.Utils;
using Newtonsoft.Json;
using RulesEngine.Models;

namespace CertifiedVersionEngine.DataModel.Validators
{
    /// <summary>
    /// Base of the policy validation attributes. Each workflow's name must be a member name of the
    /// workflow enum, each workflow must have rules, and the procedures of each PolicyFail rule
    /// must hold one Any/Any default and no license model and type pair twice. Null passes.
    /// </summary>
    public abstract class ValidatePolicyAttribute : ValidationAttribute
    {
        private readonly Type _workflowType;

        protected ValidatePolicyAttribute(Type workflowType)
        {
            _workflowType = workflowType;
        }

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationResult.Success;

            // The list is enumerated several times below, so it is materialised once.
            var workflows = ((IEnumerable<Workflow>)value).ToList();
            // Formatted with the display name; for example, an empty operating system section
            // yields "'OperatingSystemPolicy' cannot be null or empty".
            if (!workflows.Any())
                return Fail(string.Format(Constants.NoWorkflowsErrorMessage, validationContext.DisplayName));

            var workflowNames = Enum.GetNames(_workflowType);
            foreach (var workflow in workflows)
            {
                // The comparison is an exact, case-sensitive match against the enum names, and the
                // message lists every allowed name joined by ", ".
                if (!workflowNames.Contains(workflow.WorkflowName))
                    return Fail(string.Format(Constants.InvalidWorkflowName,
                                              workflow.WorkflowName,
                                              string.Join(", ", workflowNames)));

                // This also catches the null Rules that ValidateDistinctRuleUuidAttribute skips.
                if (workflow.Rules == null || !workflow.Rules.Any())
                    return Fail(Constants.NoRulesErrorMessage);

                // The null-conditional chain skips rules that have no actions, no OnFailure, or a
                // different action.
                foreach (var rule in workflow.Rules.Where(x => x.Actions?.OnFailure?.Name ==
                                                               Constants.PolicyFailActionName))
                {
                    // The context value is a JSON string, so it is turned back into text and then
                    // deserialized.
                    var policyFailProcedures = rule.Actions.OnFailure.Context[Constants.PolicyFailActionContext];
                    var procedures = JsonConvert.DeserializeObject<PolicyProcedures>(policyFailProcedures.ToString())
                                                .Procedures
                                                .ToList();

                    // In the tests, a license that matches no other procedure receives this
                    // default.
                    if (!procedures.Any(x => x.LicenseModel == LicenseModel.Any &&
                                             x.LicenseType == LicenseType.Any))
                        return Fail(Constants.ProceduresDefaultLicenseTypeErrorMessage);

                    // The anonymous-type key compares by value, so two entries with the same model
                    // and type form a group of 2 and fail.
                    if (procedures.GroupBy(x => new { x.LicenseModel, x.LicenseType }).Any(x => x.Count() > 1))
                        return Fail(Constants.ProceduresDistinctLicenseTypesErrorMessage);
                }
            }

            return ValidationResult.Success;
        }

        private ValidationResult Fail(string errorMessage)
        {
            return new ValidationResult(ErrorMessage ?? errorMessage);
        }
    }
}

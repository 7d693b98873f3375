using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using CertifiedVersionEngine.DataModel.Utils;
using RulesEngine.Models;

namespace CertifiedVersionEngine.DataModel.Validators
{
    /// <summary>
    /// Fails when two rules of the property's workflows, all taken together, have the same
    /// RuleName, which is the rule's uuid. Null passes.
    /// </summary>
    public class ValidateDistinctRuleUuidAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationResult.Success;

            // Rules may be null here: ValidatePolicyAttribute reports that.
            var ruleNames = ((IEnumerable<Workflow>)value).SelectMany(x => x.Rules ?? Enumerable.Empty<Rule>())
                                                          .Select(x => x.RuleName)
                                                          .ToList();
            if (ruleNames.Distinct().Count() == ruleNames.Count)
                return ValidationResult.Success;

            return new ValidationResult(ErrorMessage ?? Constants.PolicyRuleUuidErrorMessage);
        }
    }
}

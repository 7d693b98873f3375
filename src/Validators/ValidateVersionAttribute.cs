/*
 * Data-annotation check that a System.Version property has exactly NumberOfParts components.
 * IsValid first rejects values that are not a Version, then checks the configured count, then
 * matches the version's string form against a pattern built from that count. A count outside 2 to
 * 4 is thrown as ValidateVersionAttributeException instead of being returned as a validation
 * failure. A non-null ErrorMessage replaces both built-in messages.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using CertifiedVersionEngine.DataModel.Exceptions;

namespace CertifiedVersionEngine.DataModel.Validators
{
    public class ValidateVersionAttribute : ValidationAttribute
    {
        /// <summary>
        /// The bounds match the two to four components that System.Version can hold.
        /// </summary>
        private const int MinNumberOfParts = 2;

        private const int MaxNumberOfParts = 4;

        private const string InvalidVersionErrorMessage =
            "'{0}' must be a valid, {1}-part version; e.g. '1.2.3.4' is a valid, 4-part version";

        private const string NumberOfPartsErrorMessage =
            "Value of '{0}' must be between {1} and {2} inclusive; actual value {3}";

        private const string PropertyMustBeVersionTypeErrorMessage =
            "Property '{0}' is not of type System.Version";

        /// <summary>
        ///     Gets or sets the number of parts expected in the Version string, e.g. "1.2.3.4" has 4 parts; "1.2.3" has 3 parts
        /// </summary>
        public int NumberOfParts { get; set; } = 4;

        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // A null value also fails this type test, so a missing version is reported as "not of
            // type System.Version".
            if (!(value is Version version))
                return new ValidationResult(ErrorMessage ??
                                            string.Format(PropertyMustBeVersionTypeErrorMessage,
                                                          validationContext.DisplayName));

            // Runs on every validation, so a bad NumberOfParts shows up only when a value is
            // checked, not when the attribute is declared.
            ValidateNumberOfParts();
            // e.g. "1.2" => "^\d+(\.\d+){1}$", "1.2.3" => "^\d+(\.\d+){2}$"
            var pattern = $@"^\d+(\.\d+){{{NumberOfParts - 1}}}$";
            if (Regex.IsMatch(version.ToString(), pattern))
                return ValidationResult.Success;

            return new ValidationResult(ErrorMessage ??
                                        string.Format(InvalidVersionErrorMessage,
                                                      validationContext.DisplayName,
                                                      NumberOfParts));
        }

        private void ValidateNumberOfParts()
        {
            // Example: NumberOfParts = 5 throws "Value of 'NumberOfParts' must be between 2 and 4
            // inclusive; actual value 5".
            if (NumberOfParts >= MinNumberOfParts && NumberOfParts <= MaxNumberOfParts) return;

            throw new ValidateVersionAttributeException(
                string.Format(NumberOfPartsErrorMessage,
                              nameof(NumberOfParts),
                              MinNumberOfParts,
                              MaxNumberOfParts,
                              NumberOfParts));
        }
    }
}

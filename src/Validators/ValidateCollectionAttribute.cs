using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace CertifiedVersionEngine.DataModel.Validators
{
    /// <summary>
    /// Validates each element of a collection with all its properties, and fails with the first
    /// error found. Null passes.
    /// </summary>
    public class ValidateCollectionAttribute : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value == null)
                return ValidationResult.Success;

            foreach (var item in (IEnumerable)value)
            {
                var results = new List<ValidationResult>();
                if (!Validator.TryValidateObject(item, new ValidationContext(item), results, true))
                    return new ValidationResult(ErrorMessage ?? results.First().ErrorMessage);
            }

            return ValidationResult.Success;
        }
    }
}

// Stands in for Enterprise Library's Validation block: validation is handed on to
// System.ComponentModel.DataAnnotations' Validator over the object's properties.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public class ValidationResult
    {
        public ValidationResult(string message, string key)
        {
            Message = message;
            Key = key;
        }

        public string Message { get; private set; }

        public string Key { get; private set; }
    }

    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results;

        public ValidationResults(IEnumerable<ValidationResult> results)
        {
            this.results = results.ToList();
        }

        public bool IsValid
        {
            get { return results.Count == 0; }
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public static class Validation
    {
        /// <summary>
        /// Only the DataAnnotations attributes on target's own properties are checked here, unlike
        /// Enterprise Library, which applies its own validators and configured rule sets.
        /// </summary>
        public static ValidationResults Validate<T>(T target)
        {
            var errors = new List<System.ComponentModel.DataAnnotations.ValidationResult>();
            Validator.TryValidateObject(target, new ValidationContext(target, null, null), errors, true);
            return new ValidationResults(errors.Select(e => new ValidationResult(e.ErrorMessage, e.MemberNames.FirstOrDefault())));
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    /// <summary>
    /// Refuses a null member; an empty string passes.
    /// </summary>
    public class NotNullValidatorAttribute : RequiredAttribute
    {
        public NotNullValidatorAttribute()
        {
            AllowEmptyStrings = true;
        }
    }

    public class StringLengthValidatorAttribute : StringLengthAttribute
    {
        public StringLengthValidatorAttribute(int upperBound)
            : base(upperBound)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
            : base(upperBound)
        {
            MinimumLength = lowerBound;
        }
    }
}

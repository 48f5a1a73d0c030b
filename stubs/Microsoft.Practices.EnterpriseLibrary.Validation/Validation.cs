// Stand-in for Enterprise Library's Validation Application Block (Microsoft.Practices.EnterpriseLibrary.Validation):
// ValidationFactory builds a validator for a type from the validation attributes on its public
// properties (the System.ComponentModel.DataAnnotations ones, which the block also reads), and the
// validator returns one result per broken rule, keyed by the property's name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    /// <summary>
    /// This validator is built only from DataAnnotations attributes on public instance properties,
    /// whereas the real block also reads its own validator attributes and configured rule sets, and
    /// its ValidationResults also offers IsValid and Count.
    /// </summary>
    public static class ValidationFactory
    {
        public static Validator CreateValidator(Type targetType)
        {
            return new Validator(targetType);
        }
    }

    public class Validator
    {
        private readonly Type targetType;

        internal Validator(Type targetType)
        {
            this.targetType = targetType;
        }

        public ValidationResults Validate(object target)
        {
            var results = new ValidationResults();
            foreach (PropertyInfo property in targetType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
            {
                foreach (ValidationAttribute rule in property.GetCustomAttributes(typeof(ValidationAttribute), true))
                {
                    var context = new ValidationContext(target, null, null) { MemberName = property.Name, DisplayName = property.Name };
                    var broken = rule.GetValidationResult(property.GetValue(target, null), context);
                    if (broken != null)
                    {
                        results.Add(new ValidationResult(broken.ErrorMessage, property.Name));
                    }
                }
            }
            return results;
        }
    }

    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> results = new List<ValidationResult>();

        internal void Add(ValidationResult result)
        {
            results.Add(result);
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

    public class ValidationResult
    {
        internal ValidationResult(string message, string key)
        {
            Message = message;
            Key = key;
        }

        public string Message { get; private set; }

        public string Key { get; private set; }
    }
}

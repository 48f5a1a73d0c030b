/*
 * A validation rule that never rejects anything. It traces each value it is given. When the value
 * is a BindingExpression, it also traces the final source object and the property description, and
 * then it always returns ValidResult.
 */
using System.Diagnostics;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class TracingValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            Trace.TraceInformation("TracingValidationRule.Validate: value is {0}", GetDetails(value));
            // WPF passes the BindingExpression itself rather than the value when the rule's
            // ValidationStep is UpdatedValue or CommittedValue.
            if (value is BindingExpression)
            {
                string sourceDescription;
                // The out parameter receives the source property description that the next trace
                // line prints.
                object finalSource = ((BindingExpression) value).GetFinalBindingSource(out sourceDescription);
                Trace.TraceInformation("TracingValidationRule.Validate: expression binds to property \"{0}\" on {1}", sourceDescription, GetDetails(finalSource));
            }
            return ValidationResult.ValidResult;
        }

        private string GetDetails(object value)
        {
            if (value == null)
            {
                return "null";
            }
            // The output shape is the type name and then the ToString text, for example (Int32)
            // "42".
            return string.Format("({0}) \"{1}\"", value.GetType().Name, value);
        }
    }
}

/*
 * The range a property grid entry accepts, given as strings, and the property descriptor that
 * CustomRangeAttributeObject wraps every property in to enforce it on edits.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// At most one per property, and overriding properties inherit it. The bounds are kept as
    /// strings and parsed with the invariant culture on each check, so a bound such as "0.5" reads
    /// the same whatever the user's locale.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class CustomRangeAttribute : Attribute
    {
        public CustomRangeAttribute(string minimum, string maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public string Minimum { get; private set; }

        public string Maximum { get; private set; }

        /// <summary>
        /// Both bounds are inclusive: with Minimum "0" and Maximum "100", 100 passes and 100.01
        /// fails. The value is converted to decimal first, so a value that Convert cannot turn into
        /// a decimal, or a bound that does not parse, throws instead of returning false.
        /// </summary>
        public bool IsInRange(object value)
        {
            decimal number = Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            return number >= decimal.Parse(Minimum, CultureInfo.InvariantCulture)
                && number <= decimal.Parse(Maximum, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Forwards every member to the wrapped descriptor except SetValue, so the grid shows, reads
    /// and resets the property unchanged and only writes are checked.
    /// </summary>
    public class CustomRangeAttributePropertyDescriptor : PropertyDescriptor
    {
        private readonly PropertyDescriptor inner;

        public CustomRangeAttributePropertyDescriptor(PropertyDescriptor inner)
            : base(inner)
        {
            this.inner = inner;
        }

        public override Type ComponentType { get { return inner.ComponentType; } }
        public override bool IsReadOnly { get { return inner.IsReadOnly; } }
        public override Type PropertyType { get { return inner.PropertyType; } }
        public override bool CanResetValue(object component) { return inner.CanResetValue(component); }
        public override object GetValue(object component) { return inner.GetValue(component); }
        public override void ResetValue(object component) { inner.ResetValue(component); }
        public override bool ShouldSerializeValue(object component) { return inner.ShouldSerializeValue(component); }

        /// <summary>A value outside the property's CustomRange is refused.</summary>
        public override void SetValue(object component, object value)
        {
            // The attribute is looked up on the wrapped descriptor; a property without CustomRange
            // yields null and is written unchecked.
            var range = (CustomRangeAttribute)inner.Attributes[typeof(CustomRangeAttribute)];
            if (range != null && !range.IsInRange(value))
            {
                // Throwing before the inner SetValue leaves the component's value as it was. The
                // message names the property and its bounds, for example "Size must be between 0
                // and 100."
                throw new ArgumentOutOfRangeException(inner.DisplayName,
                    string.Format("{0} must be between {1} and {2}.", inner.DisplayName, range.Minimum, range.Maximum));
            }
            inner.SetValue(component, value);
        }
    }
}

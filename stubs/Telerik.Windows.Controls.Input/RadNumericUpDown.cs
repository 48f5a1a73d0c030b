// Stand-in for Telerik's RadNumericUpDown (Telerik.Windows.Controls.Input.dll): a text box that
// holds a nullable number in Value, follows what is typed, and raises ValueChanged.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This is a plain text box with no spin buttons, arrow-key steps or Minimum/Maximum limits,
    /// all of which Telerik's control has.
    /// </summary>
    public class RadNumericUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(RadNumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event EventHandler<RadRangeBaseValueChangedEventArgs> ValueChanged;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (RadNumericUpDown)d;
            var newValue = (double?)e.NewValue;
            if (control.TypedValue() != newValue)
                control.Text = newValue.HasValue ? newValue.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
            if (control.ValueChanged != null)
                control.ValueChanged(control, new RadRangeBaseValueChangedEventArgs((double?)e.OldValue, newValue));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (Text.Trim().Length == 0)
                Value = null;
            else if (TypedValue().HasValue)
                Value = TypedValue();
        }

        private double? TypedValue()
        {
            double value;
            return double.TryParse(Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : (double?)null;
        }
    }
}

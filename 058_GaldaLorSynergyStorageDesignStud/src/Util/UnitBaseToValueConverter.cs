/*
 * Converts sizes for WPF binding according to a unit label that UnitBaseToLabelConverter.GetLabel
 * derives from the converter parameter. Convert scales a decimal or double from the GiB type to GB
 * or from TiB to TB, and ConvertBack applies the reverse cast chain; any other label passes the
 * number through as a decimal.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class UnitBaseToValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string label = UnitBaseToLabelConverter.GetLabel(parameter as string);

            // An Int64 is treated as a byte count: SizeConverter gives its size in the label's
            // unit, rounded to 3 decimal places, so 1.23456 becomes 1.235.
            if (value is Int64)
                return Math.Round(SizeConverter.ConvertByteToSizeInUnit((long)value, label), 3);

            // A boxed double is cast to decimal; any other value must be a boxed decimal for this
            // unboxing cast to succeed.
            var decimalValue = value is Double ? (Decimal)(double)value : (decimal)value;
            switch (label)
            {
                case "GB":
                {
                    return (decimal)(WrappedDecimal)(GB)(GiB)decimalValue;
                }

                case "TB":
                {
                    return (decimal)(WrappedDecimal)(TB)(TiB)decimalValue;
                }

                default:
                    return decimalValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string label = UnitBaseToLabelConverter.GetLabel(parameter as string);

            // Decimal.Parse here uses the current culture, not the culture argument.
            var decimalValue = value is string ? Decimal.Parse((string) value) : (decimal) value;
            switch (label)
            {
                case "GB":
                {
                    return (decimal)(WrappedDecimal)(GiB)(GB)decimalValue;
                }

                case "TB":
                {
                    return (decimal)(WrappedDecimal)(TiB)(TB)decimalValue;
                }

                default:
                    return decimalValue;
            }
        }
    }
}

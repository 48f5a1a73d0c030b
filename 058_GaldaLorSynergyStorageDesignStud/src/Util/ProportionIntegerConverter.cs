/*
 * Binding converter between a Proportion and a whole-number percentage. Convert multiplies by 100
 * and truncates, so 0.257 shows as 25. ConvertBack clamps the entered number to 0..99 and divides
 * by 100.
 */
using System;
using System.Windows.Data;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class ProportionIntegerConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The int cast truncates toward zero, so 0.999 becomes 99 rather than 100.
            return (int)(((Proportion)value).Value * 100);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            
            // Null is read as 0. Any boxed type other than double throws InvalidCastException at
            // this unboxing.
            decimal dVal = (value == null) ? 0 : (decimal)(Double)(value);
            if (dVal < 0)
            {
                dVal = 0;
            }
            if (dVal > 99)
            {
                // The upper clamp is 99, so entering 100 yields a Proportion of 0.99.
                dVal = 99;
            }
            return (Proportion)(dVal/100);
        }
    }
}

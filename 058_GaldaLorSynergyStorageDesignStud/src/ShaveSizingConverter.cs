/*
 * One-way WPF converter that subtracts a fixed 10 from a bound double-valued size.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Globalization;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class ShaveSizingConverter : IValueConverter
    {
        private const float ShaveAmount = 10.0f;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double, or this cast throws. For example, 250.0 becomes
            // 240.0, and inputs below 10 come out negative.
            return (double) value - ShaveAmount;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

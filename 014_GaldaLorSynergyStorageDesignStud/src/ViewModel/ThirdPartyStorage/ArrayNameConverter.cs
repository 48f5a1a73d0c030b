/*
 * Joins three bound values into one display string for an array; it is one-way, and ConvertBack
 * throws.
 */
using System;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class ArrayNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null && values.Length == 3)
            {
                // For example "A1", "VendorX", "ModelY" become "A1 (VendorX ModelY)"; a null array
                // or any other count gives an empty string.
                return string.Format("{0} ({1} {2})", values[0], values[1], values[2]);
            }
            else
            {
                return string.Empty;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

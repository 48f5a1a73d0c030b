using System;
using System.Globalization;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    //converter to take in two card name values and return the second one,
    //if the second value is unset then the first one is shown
    [AutoNotifyPropertyChanged]
    public class CardNameConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning an empty string rather than null keeps the bound text blank when the
            // binding supplies fewer than two values.
            if (values == null || values.Length < 2)
            {
                return string.Empty;
            }

            // An unresolved binding source reaches this converter as the UnsetValue sentinel,
            // whose text contains "UnsetValue", so it is treated like a missing second name.
            if (values[1] != null && !values[1].ToString().Contains("UnsetValue"))
            {
                return string.Format("{0}{1}", values[1].ToString(), string.Empty);
            }

            // Falls back to the first value; a null first value gives an empty string.
            return string.Format("{0}{1}", values[0] != null ? values[0].ToString() : string.Empty, string.Empty);

        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

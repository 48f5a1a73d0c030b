/*
 * Converts an IHaveRackPosition into a bool that is true only when RackNumber and PositionInRack
 * are both nonzero. A null value or any other type gives false.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public class ManualPositionedConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var item = value as IHaveRackPosition;
            return item != null && item.RackNumber != 0 && item.PositionInRack != 0;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hands the binding's converter parameter back unchanged instead of deriving anything
            // from the bound value.
            return parameter;
        }

        #endregion
    }
}

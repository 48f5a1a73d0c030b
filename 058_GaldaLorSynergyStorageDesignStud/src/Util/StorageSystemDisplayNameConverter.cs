/*
 * One-way binding converter that displays the DisplayName() of the bound StorageSystem.
 * ConvertBack throws NotImplementedException, so the converter cannot be used in a two-way
 * binding.
 */
using System;
using System.Windows.Data;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public class StorageSystemDisplayNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            StorageSystem storageSystem = value as StorageSystem;

            return storageSystem.DisplayName();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

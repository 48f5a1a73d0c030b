/*
 * WPF value converter that turns a bound Shelf into the highest shelf ID its known model allows. A
 * null value, a value that is not a Shelf, or a shelf with no known model yields 1. Converting
 * back is not supported.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class MaxShelfIdConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Shelf shelf = value as Shelf;
            return shelf != null && shelf.ShelfModelIfKnown != null ? shelf.ShelfModelIfKnown.GetMaxShelfId() : 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

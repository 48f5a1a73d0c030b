/*
 * Wraps a PhysicalPortBase in a new PortDescriber for display, creating a fresh describer on each
 * conversion. Values that are not a PhysicalPortBase, or whose Model is null, yield null.
 * ConvertBack always throws.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class PortDescriberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            PhysicalPortBase physicalPortBase = value as PhysicalPortBase;

            if (physicalPortBase == null || physicalPortBase.Model == null)
            {
                return null;
            }

            return new PortDescriber(physicalPortBase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

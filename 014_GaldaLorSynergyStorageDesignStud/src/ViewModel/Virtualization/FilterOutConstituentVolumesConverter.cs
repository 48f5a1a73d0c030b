/*
 * Serves as a WPF value converter that turns a notifiable volume collection into a derived index
 * holding only the volumes that are not infinite-volume constituents. Converting back throws
 * NotSupportedException.
 */
using System;
using System.Globalization;
using System.Windows.Data;

using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class FilterOutConstituentVolumesConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not an INotifiableCollection<Volume> reaches Filter as null.
            return Filter(value as INotifiableCollection<Volume>);
        }

        public INotifiableCollection<Volume> Filter(INotifiableCollection<Volume> unfilteredVolumes)
        {
            return unfilteredVolumes.DeriveIndex(v => !v.IsInfiniVolConstituent, this);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

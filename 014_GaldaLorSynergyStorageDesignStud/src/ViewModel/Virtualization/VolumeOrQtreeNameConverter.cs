/*
 * One-way WPF converter showing a Volume or Qtree name followed by its location; for example,
 * volume vol1 on aggregate aggr0 displays as "vol1 (aggr0\vol1)". Values that are not a Volume are
 * read as a Qtree.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VolumeOrQtreeNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Volume)
            {
                Volume volume = value as Volume;
                return string.Format("{0} ({1}\\{2})", volume.Name, volume.Aggregate.Name, volume.Name); 
            }
            Qtree qtree = value as Qtree;
            return string.Format("{0} ({1}\\{2}\\{3})", qtree.Name, qtree.Volume.Aggregate.Name, qtree.Volume.Name, qtree.Name); 
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Supplies the child volumes of a qtree node. From the VServer of the qtree's volume, it derives
 * the volumes that are not InfiniVol constituents and that FilterVolumes places under this qtree.
 * It returns null when the qtree, its volume or that volume's VServer is missing; ConvertBack
 * throws.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerNavigationQtreeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var qtree = value as Qtree;
            if (qtree == null || qtree.Volume == null || qtree.Volume.VServer == null) return null;

            return qtree.Volume.VServer.Volumes.DeriveIndex<Volume>(v => !v.IsInfiniVolConstituent
                && VServerNavigationVolumeConverter.FilterVolumes(v, qtree), this);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

/*
 * Supplies the top-level volumes under a VServer node, leaving out InfiniVol constituents. A
 * volume qualifies if it is the VServer's root volume, or if its junction path is empty or does
 * not start with "/". For instance, "/a" is listed only when it is the root volume, while "data"
 * is always listed. Values that are not a VServer give null.
 */
using System;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerNavigationVServerConverter :IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var vserver = value as VServer;
            if (vserver == null) return null;

            return vserver.Volumes.DeriveIndex<Volume>(v => !v.IsInfiniVolConstituent 
                && (v == vserver.RootVolume || string.IsNullOrEmpty(v.JunctionPath) || !v.JunctionPath.StartsWith("/")), this);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

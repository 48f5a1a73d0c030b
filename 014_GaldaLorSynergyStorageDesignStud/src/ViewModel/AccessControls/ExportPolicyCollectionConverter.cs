using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    /* Combines policy from vserver and default policy
     * default is a place holder for collection of all nfs which claim to be part of vserver default policy.
     */
    public class ExportPolicyCollectionConverter : IValueConverter
    {
        /// <summary>
        /// Lists the vserver's own export policies followed by one default placeholder.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var vserver = value as VServer;
            if (vserver == null)
            {
                // A null value, or one that is not a VServer, yields no list.
                return null;
            }

            return new AppendedCollection<object>(vserver.ExportPolicies, GetExtraObject(vserver));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Subclasses may supply a different trailing item.
        /// </summary>
        protected virtual object GetExtraObject(VServer vserver)
        {
            // A new placeholder is made on each conversion.
            return new ExportPolicyDefault(vserver);
        }
    }
}

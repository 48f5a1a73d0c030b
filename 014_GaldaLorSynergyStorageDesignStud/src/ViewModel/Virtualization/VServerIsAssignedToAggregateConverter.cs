/*
 * Serves as a WPF multi-value converter that reports whether a VServer's aggregate list contains
 * the Aggregate of an aggregate context. The binding must supply the context first and the VServer
 * second; converting back throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerIsAssignedToAggregateConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var ctx = values[0] as AggregateContext;
            var vserver = values[1] as VServer;

            // If either value has the wrong type, the result is false rather than an exception.
            return (vserver != null
                && ctx != null
                && vserver.GetVServerAggregateList().Contains(ctx.Aggregate));
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

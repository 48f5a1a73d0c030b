/*
 * Turns a sequence of switch ports into a new list holding only the ports flagged as Fibre
 * Channel, ordered by SwitchPortComparator, for a one-way WPF binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class FMCPortConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IEnumerable<IPort> standardSwitchPorts = value as IEnumerable<IPort>;
            // HasFlag keeps ports whose Type includes the FibreChannel bit among others, and
            // copying into a new list means the sort never reorders the bound source.
            List<IPort> fmcPorts = new List<IPort>(standardSwitchPorts.Where(p => p.Type.HasFlag(PortType.FibreChannel)));
            fmcPorts.Sort(new SwitchPortComparator());
            return fmcPorts;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Going back from the filtered list to ports is not supported.
            throw new NotSupportedException();
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    /// <summary>
    /// Convert a list of switch ports into a collection view source that is sorted.
    /// </summary>
    public class SwitchPortConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Convert the network port.
        /// </summary>
        /// <param name="value">The value being converted.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The paramters.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>Always returns the switch ports back (sorted).</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a sequence of PhysicalPortBase, because a null or other value throws
            // here. OrderBy makes a snapshot, so later changes to the ports are not reflected.
            return new CollectionViewSource { Source = (value as IEnumerable<PhysicalPortBase>).OrderBy( x=>x as IPort, new SwitchPortComparator()) }.View;
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        /// <param name="value">The value being converted.</param>
        /// <param name="targetType">The target type.</param>
        /// <param name="parameter">The paramters.</param>
        /// <param name="culture">The culture info.</param>
        /// <returns>never returns.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}

/*
 * Filters a controller's port list down to its onboard network ports for a list view.
 */
using System;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class ControllerOnboardPortsListViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var ports = value as ReadOnlyNotifiableCollection<IPort>;

            // Keeps PhysicalBlockPort items whose card sits in slot 0 and whose Type includes the
            // Network flag, sorted by name. The query is lazy, so it runs each time the view
            // enumerates it.
            var onBoardPorts = ports.OfType<PhysicalBlockPort>()
                .Where(p => p.Card.Slot == 0 && p.Type.HasFlag(PortType.Network))
                .OrderBy(p => p.Name);

            return onBoardPorts;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    //converter to take in Controller object and create a collection of the Ports 
    //except physical block ports
    public class ControllerPortNavigationConverter : IValueConverter
    {
        /// <summary>
        /// function to convert Controller to a collection of Ports excluding physicalblockport
        /// </summary>
        /// <param name="value">Controller object</param>
        /// <param name="targetType">type of target object</param>
        /// <param name="parameter">passback parameters if any</param>
        /// <param name="culture">target locale</param>
        /// <returns>null or the collection of ports not part of physicalblockport</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // Non-controller input, including null, returns null, and the bound list shows
            // nothing.
            Controller controller = value as Controller;
            if (controller == null)
            {
                return null;
            }

            //get the ports not belonging to physical block port
            IndexOf<IPort> controllerPorts = controller.Ports.DeriveIndex(ShowPort, this);

            //the ports are now instances of listcollectionview
            ICollectionView ports =  CollectionViewSource.GetDefaultView(controllerPorts);
            // Each call adds another Name sort to the default view of the derived index, so
            // repeated conversions over the same index stack identical sort descriptions.
            ports.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            return ports;
        }

        /// <summary>
        /// make sure the port belongs to a controller, is not a physicalblockport and, if it is a derivable port,
        /// that none of its derived ports is itself a derivable port
        /// </summary>
        /// <param name="port">the Port object to check</param>
        /// <returns>true if all conditions are met; otherwise false</returns>
        static bool ShowPort(IPort port)
        {
            // A derivable port is hidden when any port derived from it is itself derivable, so
            // only the innermost derivable level of a chain is listed.
            return port.Controller != null 
                && !(port is PhysicalBlockPort) 
                && (!(port is IDerivableNetworkPort) || ((IDerivableNetworkPort)port).DerivedPorts.OfType<IDerivableNetworkPort>().Count() == 0);
        }
        
        #region ConvertBack Members

        /// <summary>
        /// convert back for the port collection
        /// </summary>
        /// <param name="value">supposed to be the Collection of physical ports</param>
        /// <param name="targetType">type of target object</param>
        /// <param name="parameter">passback parameters if any</param>
        /// <param name="culture">target locale</param>
        /// <returns>never returns; converting back is not supported</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

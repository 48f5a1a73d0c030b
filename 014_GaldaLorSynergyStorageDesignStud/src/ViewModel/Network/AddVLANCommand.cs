/*
 * Creates a VLAN on a network port and opens it in a VLANDetailsViewModel; the selected port
 * becomes the VLAN's only base port and the ID starts at 1.
 */
using System;
using System.Windows.Input;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddVLANCommand : CommandWithUndoSupport
    {
        #region ==================== Methods ==================== 

        #region ICommand

        public override bool CanExecute(object parameter)
        {
            // Unlike AddVIFCommand, this needs no Controller owner and no empty LIF list. Only
            // derived ports that are a VIF or an InterfaceGroup block it; derived ports of other
            // types do not.
            return Navigator != null &&
                parameter is IDerivableNetworkPort &&
                !((parameter as IPort).Type).HasFlag(PortType.IsVirtual) && // Not an 'if' port
                (parameter as IDerivableNetworkPort).DerivedPorts.OfType<VIF>().Count() == 0 &&
                (parameter as IDerivableNetworkPort).DerivedPorts.OfType<InterfaceGroup>().Count() == 0;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var port = parameter as IDerivableNetworkPort;
            Navigator.SwitchToEditorWithNew(
               (vlan) => new VLANDetailsViewModel(vlan),
               () => new VLAN(),
               (vlan) =>
               {
                   vlan.SetBasePorts(new IDerivableNetworkPort[] { port });
                   vlan.ID = 1;
               });

        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create VLAN";
        }

        #endregion

        #endregion

    }
}

/*
 * Creates a VLAN on a non-virtual derivable port and opens its editor, with that port as the only
 * base port and ID 1. A port already carrying a derived VIF or InterfaceGroup is refused. Derived
 * ports of other types do not block a VLAN.
 */
using GaldaLor.Synergy.Model.Things;
using System.Linq;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddVLANCommand : CommandWithUndoSupport
    {

		/// <summary>
		/// Unlike AddVIFCommand, this makes no Controller or LIF check, so a port with LIFs or
		/// without a Controller still qualifies.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			// The two queries count derived VIFs and derived InterfaceGroups separately, and both
			// counts must be 0.
			return this.Navigator != null && 
                parameter is IDerivableNetworkPort && 
                !((IPort)(IDerivableNetworkPort)parameter).Type.HasFlag(PortType.IsVirtual) && 
				(from derivedPort in ((IDerivableNetworkPort)parameter).DerivedPorts
				let vif = derivedPort as VIF
                where vif != null
				select vif).Count() == 0 &&
                (from derivedPort in ((IDerivableNetworkPort)parameter).DerivedPorts
                    let vif = derivedPort as InterfaceGroup
                    where vif != null
                    select vif).Count() == 0;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
		    var port = parameter as IDerivableNetworkPort;
            // Base ports are passed to SetBasePorts as a one-element array. ID is set to 1 on
            // every creation, so a second VLAN on the same port also starts with ID 1.
            this.Navigator.SwitchToEditorWithNew<VLAN, VLANDetailsViewModel>(vlan => new VLANDetailsViewModel(vlan), () => new VLAN(), vlan =>
                                                                                                                                           {
                                                                                                                                               vlan.SetBasePorts(new[] {port});
                                                                                                                                               vlan.ID = 1;

                                                                                                                                           }
            );
		}

		protected override string GetOperationDescription(object parameter)
		{
			return "create VLAN";
		}
    }
}

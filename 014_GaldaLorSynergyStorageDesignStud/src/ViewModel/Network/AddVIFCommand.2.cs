/*
 * Builds an aggregate on a physical network port and opens its editor. When the port's storage
 * system is in CMode, the aggregate is an InterfaceGroup named "interfaceGroup1". Otherwise it is
 * a VIF named "vif1". In both cases the chosen port is the first member. CanExecute screens the
 * port so that Execute can cast its Controller to Controller.
 */
using GaldaLor.Synergy.Model.Things;
using System.Linq;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddVIFCommand : CommandWithUndoSupport
    {

		/// <summary>
		/// Derived ports that are not IDerivedNetworkPort are filtered out of the count, so only
		/// those block a new aggregate.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			// Only ports that are not virtual, sit on a Controller, have no LIFs and are not
			// yet part of a derived port qualify. Execute needs the Controller to reach the
			// storage system.
			return this.Navigator != null && 
                parameter is IDerivableNetworkPort && 
		        !((IPort)(IDerivableNetworkPort)parameter).Type.HasFlag(PortType.IsVirtual) &&
		        ((IPort) (IDerivableNetworkPort) parameter).Controller is Controller &&
		        (from derivedPort in ((IDerivableNetworkPort) parameter).DerivedPorts
		            let vif = derivedPort as IDerivedNetworkPort
		            where vif != null
		            select vif).Count() == 0 &&
		        ((INetworkPort) parameter).LIFs.Count() == 0;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
		    var port = parameter as IDerivableNetworkPort;
		    // This reaches the storage system through the port's Controller, which CanExecute has
		    // already required to be a Controller.
		    var storageSystem = ((port as IPort).Controller as Controller).StorageSystem;
            // IsCMode chooses the aggregate type: true opens the InterfaceGroup editor, false
            // opens the VIF editor.
            if (storageSystem.IsCMode)
            {
                // The last lambda adds the port and sets a fixed name on the new group. The name
                // is not numbered, so every group created here starts as "interfaceGroup1".
                Navigator.SwitchToEditorWithNew<InterfaceGroup, InterfaceGroupDetailsViewModel>(interfaceGroup => new InterfaceGroupDetailsViewModel(interfaceGroup), () => new InterfaceGroup(), interfaceGroup => { interfaceGroup.Add(port); interfaceGroup.Name = "interfaceGroup1"; });
            }
            else
            {
                // Same pattern as the branch above, but with the VIF type and the fixed name
                // "vif1".
                Navigator.SwitchToEditorWithNew<VIF, VIFDetailsViewModel>(vif => new VIFDetailsViewModel(vif), () => new VIF(), vif => { vif.Add(port); vif.Name = "vif1"; });
            }
		}

		protected override string GetOperationDescription(object parameter)
		{
            return "create vif/ifGrp";
		}
    }
}

/*
 * Wraps one network port in a new aggregate. On a C-mode storage system this is an InterfaceGroup
 * named "interfaceGroup1"; otherwise it is a VIF named "vif1". Either way the selected port is
 * added to it and it opens in its own details editor.
 */
using System;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddVIFCommand : CommandWithUndoSupport
    {
        #region ==================== Methods ==================== 

        #region ICommand

        public override bool CanExecute(object parameter)
        {
            // Enabled only for a derivable network port whose owner is a Controller and whose Type
            // lacks the Lif flag. The port must also have no IDerivedNetworkPort derived from it
            // and no LIFs, so a port already feeding one of these cannot seed another.
            return Navigator != null && 
                parameter is IDerivableNetworkPort && 
                !((parameter as IPort).Type).HasFlag(PortType.IsVirtual) && // Not an 'if' port
                (parameter as IPort).Controller is Controller &&
                (parameter as IDerivableNetworkPort).DerivedPorts.OfType<IDerivedNetworkPort>().Count() == 0 && // Has no derived ports (VIF or ifgroupe)
                (parameter as IPort as INetworkPort).LIFs.Count() == 0; // Has no LIFs
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var port = parameter as IDerivableNetworkPort;
            StorageSystem storageSystem = (port.Controller as Controller).StorageSystem;

            // The storage system is reached through the port's Controller, which CanExecute has
            // already checked is a Controller.
            if (storageSystem.IsCMode)
            {
                Navigator.SwitchToEditorWithNew(
                    (interfaceGroup) => new InterfaceGroupDetailsViewModel(interfaceGroup),
                    () => new InterfaceGroup(),
                    (interfaceGroup) => { interfaceGroup.Add(port); interfaceGroup.Name = "interfaceGroup1"; });
            }
            else
            {
                Navigator.SwitchToEditorWithNew(
                    (vif) => new VIFDetailsViewModel(vif),
                    () => new VIF(),
                    (vif) => { vif.Add(port); vif.Name = "vif1"; });
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create vif/ifGrp";
        }

        #endregion

        #endregion
    }
}

/*
 * Creates a logical interface on a port or a VServer and opens it in a LIFDetailsViewModel editor.
 * CanExecute decides which selections qualify. ExecuteInsideUndoGroup then builds a data LIF homed
 * on the chosen port, or lets MakeLif derive a role, home port and unique name from the VServer.
 * Default names have hyphens turned into underscores.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddLIFCommand : CommandWithUndoSupport
    {

        #region ==================== Methods ==================== 

        #region ICommand

        public override bool CanExecute(object parameter)
        {
            if (Navigator == null) return false;

            // Accepted: any VServer, a port owned by a Controller, a derivable network port with
            // no derivable ports derived from it, or a VLAN; anything else, including null, gives
            // false.
            if (parameter is VServer ||
              (parameter is IPort && (parameter as IPort).Controller is Controller) ||
              (parameter is IDerivableNetworkPort && ((IDerivableNetworkPort)parameter).DerivedPorts.OfType<IDerivableNetworkPort>().Count() == 0) ||
               parameter is VLAN)
            {
                return true;
            }
            else return false;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            LIFDetailsViewModel lifDetailsViewModel = null;

            // Only a parameter that is an IPort or a VServer opens an editor here.
            if (parameter is IPort)
                Navigator.SwitchToEditorWithNew(
                    (lif) => { return lifDetailsViewModel = new LIFDetailsViewModel(lif); },
                    () => new LIF { LIFRole = LIF.LIFRoleType.data, Port = parameter as IPort, Name = this.GetDefaultLifName(parameter as IPort) });

            if (parameter is VServer)
                Navigator.SwitchToEditorWithNew(
                    (lif) => { return lifDetailsViewModel = new LIFDetailsViewModel(lif); },
                    () => this.MakeLif(parameter as VServer));
        }

        private LIF.LIFRoleType GetDefaultLifRole(VServer vserver)
        {
            if (vserver.VserverType == VServerType.admin)
                return LIF.LIFRoleType.cluster;

            if (vserver.VserverType == VServerType.node)
            {
                // On a node SVM the first LIF defaults to NodeMgmt; once a NodeMgmt LIF exists,
                // later ones default to InterClusterOrPeering.
                if (vserver.LogicalInterfaces.Where(l => l.LIFRole == LIF.LIFRoleType.nodeManagement).Any())
                    return LIF.LIFRoleType.intercluster;
                return LIF.LIFRoleType.nodeManagement;
            }

            return LIF.LIFRoleType.data;
        }

        private LIF MakeLif(VServer vserver)
        {
            var defaultRole = GetDefaultLifRole(vserver);
            IPort defaultHomePort = null;

            if (vserver.VserverType == VServerType.node)
            {
                // The node is matched to the VServer by identical name; if none matches, the LIF
                // is created with no home port.
                var controller =
                    vserver.Cluster.AllNodes().Where(n => n.Name == vserver.Name).FirstOrDefault();
                if (controller != null)
                {
                    defaultHomePort =
                        controller.Ports.Where(p => p is PhysicalNetworkPort).FirstOrDefault();
                }
            }
            return new LIF() { VServer = vserver, LIFRole = defaultRole, Port = defaultHomePort, Name = this.GetDefaultLifName(vserver) };
        }

        private string GetDefaultLifName(IPort port)
        {
            // The port is formatted through its ToString, so controller "node-01" gives a name
            // starting "node_01_" and ending "_lif".
            return string.Format("{0}_{1}_lif", port.Controller.Name, port).Replace("-", "_");
        }

        private string GetDefaultLifName(VServer vserver)
        {
            int count = vserver.LogicalInterfaces.Count;

            string name = string.Format("{0}_lif_{1}", vserver.Name, count).Replace("-", "_");
            // Counting starts at the current LIF count and rises until the name is free: for
            // VServer "vs-1" holding vs_1_lif_0 and vs_1_lif_2, count 2 collides and vs_1_lif_3 is
            // returned.
            while (vserver.LogicalInterfaces.Where(l => l.Name == name).Any())
            {
                count++;
                name = string.Format("{0}_lif_{1}", vserver.Name, count).Replace("-", "_");
            }
            return name;
        }

        #endregion

        protected override string GetOperationDescription(object parameter)
        {
            return "create logical interface";
        }

        #endregion
    }
}

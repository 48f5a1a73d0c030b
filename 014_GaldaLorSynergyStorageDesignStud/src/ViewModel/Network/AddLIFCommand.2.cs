/*
 * Creates a logical interface on a port or on a VServer, opening the editor on a new LIF as one
 * undoable step. For a port, the LIF takes the data role and a name built from the port's
 * controller and the port. For a VServer, MakeLif chooses the role from the VServer type and its
 * existing LIFs, picks a physical network port on a node VServer's matching node, and finds an
 * unused name.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
	public class AddLIFCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Allowed for any VServer, for a port whose controller is a Controller, for a derivable
        /// network port with no derivable ports derived from it, or for a VLAN, and never when
        /// there is no navigator.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (Navigator == null)
                return false;

			if (parameter is VServer)
				return true;

			var isPortWithController = (parameter is IPort) &&
                                 ((parameter as IPort).Controller is Controller);
            var isNonDerivedDerivableNetworkPort = (parameter is IDerivableNetworkPort) &&
                                                   ((parameter as IDerivableNetworkPort).DerivedPorts.OfType<IDerivableNetworkPort>().Count() == 0);

            return isNonDerivedDerivableNetworkPort || isPortWithController || parameter is VLAN;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            LIFDetailsViewModel lifDetailsViewModel = null;

            if (parameter is IPort)
            {
                Navigator.SwitchToEditorWithNew<LIF, LIFDetailsViewModel>(
                    lif => lifDetailsViewModel = new LIFDetailsViewModel(lif),
                    () => new LIF
                          {
                              LIFRole = LIF.LIFRoleType.Data,
                              Port = parameter as IPort,
                              Name = GetDefaultLifName(parameter as IPort)
                          });
            }
			
            if (parameter is VServer)
            {
				var vserver = parameter as VServer;
				Navigator.SwitchToEditorWithNew<LIF, LIFDetailsViewModel>(
                    lif => lifDetailsViewModel = new LIFDetailsViewModel(lif),
                    () => MakeLif(vserver));
            }
        }

		private LIF.LIFRoleType GetDefaultLifRole(VServer vserver)
		{
			if (vserver.VserverType == VServerType.administration)
				return LIF.LIFRoleType.Cluster;
			if (vserver.VserverType == VServerType.node)
			{
				// A node VServer's first LIF is for node management, and once one exists, the next
				// one is for intercluster peering.
				if (vserver.LogicalInterfaces.Where(l => l.LIFRole == LIF.LIFRoleType.NodeManagement).Any())
					return LIF.LIFRoleType.IntercluserPeering;
				return LIF.LIFRoleType.NodeManagement;
			}
			return LIF.LIFRoleType.Data;
		}

		private LIF MakeLif(VServer vserver)
		{
			var lifRole = GetDefaultLifRole(vserver);
			IPort port = null;

			if (vserver.VserverType == VServerType.node)
			{
				// The node is the one whose name matches the VServer's name; if none matches, the
				// LIF is left without a port.
				var node = vserver.Cluster.AllNodes().Where(n => n.Name == vserver.Name).FirstOrDefault();
				if (node != null)
					port = node.Ports.Where(p => p is PhysicalNetworkPort).FirstOrDefault();
			}
			return new LIF { VServer = vserver, LIFRole = lifRole, Port = port, Name = GetDefaultLifName(vserver) };
		}

        private string GetDefaultLifName(IPort port)
        {
            // Hyphens become underscores, so controller "n-1" with port text "e0a" gives
            // "n_1_e0a_lif".
            return string.Format("{0}_{1}_lif",port.Controller.Name, port.ToString()).Replace("-","_");
        }

        private string GetDefaultLifName(VServer vserver)
        {
			// Starts at the current LIF count and counts up until the name is unused: VServer
			// "vs-1" with two LIFs tries "vs_1_lif_2", then "vs_1_lif_3" if that is taken.
			int index = vserver.LogicalInterfaces.Count;
            var name = string.Format("{0}_lif_{1}", vserver.Name, index).Replace("-", "_");

			while (vserver.LogicalInterfaces.Where(l => l.Name == name).Any())
			{
				index++;
				name = string.Format("{0}_lif_{1}", vserver.Name, index).Replace("-", "_");
			}
			return name;
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create logical interface";
        }
    }
}

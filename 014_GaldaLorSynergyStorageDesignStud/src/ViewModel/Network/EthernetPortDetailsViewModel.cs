/*
 * Builds the detail screen model for one Ethernet controller port. The constructor picks a title
 * and, for reserved ports, a notice naming the port, then stores the port and wraps it in an
 * LIF7ViewModel and an onboard SAN configuration proxy. The remaining properties read the stored
 * port on every access, so they follow its current card, controller and storage system rather than
 * values captured at construction.
 */
using System;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class EthernetPortDetailsViewModel : NetworkViewModelBase
    {

        #region Constructors
        public EthernetPortDetailsViewModel(PhysicalNetworkPort port)
        {
            ObjectTitle = "Ethernet Port Details";

            // HasFlag tests only the ReservedPort bit, so a type that combines it with other flags
            // still gets the reserved title and message; for any other port ReservedPortMessage
            // stays null.
            if (port.Type.HasFlag(PortType.Reserved))
            {
                ObjectTitle = "Reserved Ethernet Port Details";
                ReservedPortMessage = String.Format("Port {0} cannot be used for normal traffic.", port.Name);
            }

            EditingObject = Port = port;
            LIF7ViewModel = new LIF7ViewModel(port);
            PortProxy = new OnboardPortIsConfiguredForSANProxy(((Controller)port.Controller).OnboardPortConfiguration, port, false);
        }
        #endregion

        #region NavigatorItem
        public override System.Windows.Controls.UserControl CreateView()
        {
            return new EthernetPortDetailsView();
        }
        #endregion

        public string ReservedPortMessage { get; private set; }

        public PhysicalNetworkPort Port { get; private set; }


        [AutoNotifyPropertyChanged]
        public LIF7ViewModel LIF7ViewModel { get; private set; }

        [AutoNotifyPropertyChanged]
        public OnboardPortIsConfiguredForSANProxy PortProxy { get; private set; }

        /// <summary>
        /// Onboard ports in slot 0 always allow the change. For a slot above 0, the change is
        /// allowed only when the card's compatibility row exists, its IsTarget is set and equals
        /// "both" exactly. A negative slot leaves the result false; for example, a slot 2 card
        /// whose row has any other IsTarget value gives false.
        /// </summary>
        public bool CanUpdateAdapterType
        {
            get
            {
                var canUpdate = false;
                if (Port.Card.Slot > 0)
                {
                    var cardRow = FindRespectiveDMCardRow(Port.Card);
                    canUpdate = (cardRow != null && !cardRow.IsIsTargetNull() && cardRow.IsTarget.Equals("both"));
                }

                if (Port.Card.Slot == 0)
                    return true;

                return canUpdate;
            }
        }

        private CardRow FindRespectiveDMCardRow(GaldaLor.Synergy.Model.Things.Card card)
        {
            return CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(card.PartNumberMask);
        }

        public bool IsSevenMode { get { return (!IsCMode); } }

        public bool IsCMode { get { return (Port.Controller as Controller).StorageSystem.IsCMode; } }

        public bool IsCNAPort { get { return Port.IsCNAPort(); } }
    }
}

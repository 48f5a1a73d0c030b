/*
 * Shows a Fibre Channel or SAS block port in a details editor. The constructor stores the port,
 * takes the title from its type flags and wraps the controller's onboard port configuration in a
 * SAN proxy. CanUpdateAdapterType decides whether the adapter type may change. Add-in cards are
 * looked up in the card compatibility index by part number mask, and onboard ports are judged by
 * their type flags.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class FCPortDetailsViewModel : NetworkViewModelBase
    {
        public FCPortDetailsViewModel(PhysicalBlockPort port)
        {
            // Port is set first because GetEditorTitle reads it.
            EditingObject = Port = port;
            ObjectTitle = GetEditorTitle();
            PortProxy = new OnboardPortIsConfiguredForSANProxy(((Controller)port.Controller).OnboardPortConfiguration, port, false);
        }

        //---------------------------------------------------------------------
        // UserControl: Makes a new view.
        //---------------------------------------------------------------------
        public override UserControl CreateView()
        {
            return new FCPortDetailsView();
        }

        public PhysicalBlockPort Port { get; private set; }

        public OnboardPortIsConfiguredForSANProxy PortProxy { get; private set; }

        public bool CanUpdateAdapterType
        {
            get
            {
                bool IsReconfigCardOrAdapter = false;

                // A slot above zero is an add-in card and needs a compatibility row whose IsTarget
                // is "both". Slot zero is onboard, and a negative slot leaves the result false.
                if (Port.Card.Slot > 0)
                {
                    CardRow thisCardRow = FindRespectiveDMCardRow(Port.Card);
                    // IsIsTargetNull is tested before IsTarget is read, and a missing row also
                    // gives false.
                    IsReconfigCardOrAdapter = (thisCardRow != null) && !thisCardRow.IsIsTargetNull() && thisCardRow.IsTarget.Equals("both");
                }
                else if (Port.Card.Slot == 0 && Port.Type.HasFlag(PortType.ISCSI | PortType.FC))
                    IsReconfigCardOrAdapter = true;

                return IsReconfigCardOrAdapter;
            }
        }

        private CardRow FindRespectiveDMCardRow(Card card)
        {
            return CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(card.PartNumberMask);
        }

        private string GetEditorTitle()
        {
            // HasFlag with a combined mask is true only when both flags are set. A port typed
            // ISCSI and FC gets "FC Port Details", ISCSI and SAS gets "SAS Port Details", and any
            // other type gets "Port Details".
            return Port.Type.HasFlag(PortType.ISCSI | PortType.FC) ? "FC Port Details" : (Port.Type.HasFlag(PortType.ISCSI | PortType.SAS) ? "SAS Port Details" : "Port Details");
        }

        public string PortIdentityGroupBoxHeader
        {
            // Uses the same flag tests and order as GetEditorTitle, so the group box header always
            // matches the title.
            get { return Port.Type.HasFlag(PortType.ISCSI | PortType.FC) ? "FC Port Identity" : (Port.Type.HasFlag(PortType.ISCSI | PortType.SAS) ? "SAS Port Identity" : "Port Identity"); }
        }
    }
}

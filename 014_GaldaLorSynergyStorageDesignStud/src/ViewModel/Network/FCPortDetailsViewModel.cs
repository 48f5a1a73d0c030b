/*
 * Builds the detail screen model for one Fibre Channel or SAS controller port. The constructor
 * stores the port, derives the title from its type flags and wraps the port in an onboard SAN
 * configuration proxy. Adapter-type editability and the identity group box header are computed
 * from the stored port each time they are read.
 */
using System;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class FCPortDetailsViewModel : NetworkViewModelBase
    {

        #region Constructors
        public FCPortDetailsViewModel(PhysicalBlockPort port)
        {
            // Port must be assigned before the title is computed, because GetEditorTitle reads
            // Port.Type; swapping these lines would dereference a null Port.
            EditingObject = Port = port;
            ObjectTitle = GetEditorTitle();
            PortProxy = new OnboardPortIsConfiguredForSANProxy(((Controller)port.Controller).OnboardPortConfiguration, port, false);
        }
        #endregion

        #region NavigatorItem
        public override System.Windows.Controls.UserControl CreateView()
        {
            return new FCPortDetailsView();
        }
        #endregion

        [AutoNotifyPropertyChanged]
        public PhysicalPortBase Port { get; private set; }

        [AutoNotifyPropertyChanged]
        public OnboardPortIsConfiguredForSANProxy PortProxy { get; private set; }

        /// <summary>
        /// Slot 0 always returns true. A positive slot needs a compatibility row, found by the
        /// card's part number mask, whose IsTarget is set and equals "both". A negative slot yields
        /// false.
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
            return  CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(card.PartNumberMask);
        }

        private string GetEditorTitle()
        {
            // FC is tested before SAS, so a type carrying both flags is titled as FC; with neither
            // flag the generic title is used.
            if (Port.Type.HasFlag(PortType.FibreChannel))
                return "FC Port Details";

            if (Port.Type.HasFlag(PortType.SAS))
                return "SAS Port Details";

            return "Port Details";
        }

        public string PortIdentityGroupBoxHeader
        {
            get
            {
                // The header uses the same precedence as the title: FC first, then SAS, then the
                // generic text.
                if (Port.Type.HasFlag(PortType.FibreChannel))
                    return "FC Port Identity";

                if (Port.Type.HasFlag(PortType.SAS))
                    return "SAS Port Identity";

                return "Port Identity";
            }
        }

    }
}

/*
 * Wraps one VLAN as the edited object of a details panel titled "VLAN Details". A missing
 * Configuration is filled with a new LIF7 during construction. The name of the VLAN's single base
 * port is exposed for display.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged()]
    public class VLANDetailsViewModel : NetworkViewModelBase
    {
        public VLANDetailsViewModel(VLAN vlan)
        {
            ObjectTitle = "VLAN Details";
            EditingObject = VLAN = vlan;

            // This can happen if the user minimizes before we leave.
            if (vlan.Configuration == null) vlan.Configuration = new LIF7();
        }

        public override UserControl CreateView()
        {
            return new VLANDetailsView();
        }

        public VLAN VLAN { get; private set; }

        /// <summary>
        /// Returns false when the VLAN's controller is not a Controller; otherwise returns the
        /// storage system's IsCMode flag.
        /// </summary>
        bool IsCMode
        {
            get
            {
                if (VLAN.Controller is Controller == false) return false;
                return (VLAN.Controller as Controller).StorageSystem.IsCMode;
            }
        }

        public String InterfaceName
        {
            get
            {
                // SingleOrDefault returns null when there is no base port, which gives an empty
                // name, but it throws when there is more than one.
                var port = VLAN.BasePorts.SingleOrDefault();

                if (port == null)
                    return String.Empty;

                return port.Name;
            }
        }
    }
}

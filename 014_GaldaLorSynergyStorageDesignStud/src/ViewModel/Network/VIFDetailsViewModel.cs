/*
 * Wraps one VIF as the edited object of a details panel titled "VIF Details". It makes sure the
 * VIF has a Configuration before anything reads it.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class VIFDetailsViewModel : NetworkViewModelBase
    {
        public VIFDetailsViewModel(VIF vif)
        {
            ObjectTitle = "VIF Details";
            // The same instance becomes both EditingObject and the VIF property; the private
            // setter keeps it fixed after construction.
            EditingObject = VIF = vif;
            
            // This can happen if the user minimizes before we leave.
            if (vif.Configuration == null) vif.Configuration = new LIF7();
        }

        public override UserControl CreateView()
        {
            return new VIFDetailsView();
        }

        public VIF VIF { get; private set; }
    }
}

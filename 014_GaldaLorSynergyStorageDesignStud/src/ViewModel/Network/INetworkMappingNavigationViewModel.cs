/*
 * Navigation view model for network mapping. It collapses the navigation page and, on request,
 * opens a NetworkMappingViewModel built on the parent's scenario model.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged] 
    public class INetworkMappingNavigationViewModel:BaseNavigationViewModel
    {
        private readonly ScenarioModel model;


        public INetworkMappingNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            model = parentViewModel.ScenarioModel;
        }
        public override System.Windows.Controls.UserControl CreateView()
        {
            return new INetworkMappingNavigationView();
        }
        public override void ShowHideNavigationView()
        {
            // Sets Collapsed on every call, whatever the page's current state.
            MainViewModel.NavigationPageVisibility = Visibility.Collapsed;
        }
        public void ShowINetworkMappingAndDisplayView()
        {
           
            // Each call builds a new NetworkMappingViewModel over the same scenario model.
            SwitchToEditor(new NetworkMappingViewModel(model), false);
        }
    }
}

/*
 * Contract for the host that drives overall navigation: it holds breadcrumb and shortcut trails,
 * the navigation view models, the scenario and its view model factory, and the editor switching it
 * inherits from INavigateToEditor.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public interface IControlOverallNavigation : INavigateToEditor
    {
        ObservableCollection<BreadCrumb> BreadCrumbs { get; }
        ObservableCollection<BreadCrumb> Shortcuts { get; }
        void RemoveElementsMatchingTheParent(BreadCrumb parentBreadCrumb);

        BaseNavigationViewModel NavigationViewModel { get; set; }
        HomeNavigationViewModel HomeNavigationViewModel { get; }
        /// <summary>
        /// The page visibilities and the welcome view are write-only here, so callers can switch
        /// pages but cannot read back which one is showing.
        /// </summary>
        Visibility WelcomePageVisibility { set; }
        Visibility NavigationPageVisibility { set; }
        UserControl CurrentWelcomeView { set; }
        ScenarioModel ScenarioModel { get; }
        ViewModelFactory ViewModelFactory { get; }
        Dictionary<string, object> PreservedTreeViewState { get; set; }
        void RegisterTreeViewState(string name, object selectedItem);
    }
}

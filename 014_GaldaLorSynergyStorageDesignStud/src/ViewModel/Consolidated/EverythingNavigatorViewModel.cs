/*
 * Navigation entry for the whole scenario: it shows a blank welcome view, collapses the main
 * navigation page, and opens a full-window editor on the scenario model taken from the parent at
 * construction.
 */
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Consolidated {
    [AutoNotifyPropertyChanged]

    public class EverythingNavigatorViewModel : BaseNavigationViewModel {
        public EverythingNavigatorViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel) {
            model = parentViewModel.ScenarioModel;
        }

        public override System.Windows.Controls.UserControl CreateView() {
            return new BlankWelcomeView();
        }

        public override void ShowHideNavigationView() {
            MainViewModel.NavigationPageVisibility = Visibility.Collapsed;
        }

        public void ShowFullWindowEditor() {
            // Each call builds a new EverythingViewModel over the same captured model.
            SwitchToEditor(new EverythingViewModel(model), false, null);
        }

        private readonly ScenarioModel model;
    }
}

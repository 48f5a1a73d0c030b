using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.Plugin;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel {
    public class AboutSynergyViewModel {
        ICollectPlugins PluginCollector { get; set; }
        /// <summary>
        /// CurrentView must be set before any command runs, since every handler reads
        /// CurrentView.Parent; the "as" cast yields null when that parent is not a Window.
        /// </summary>
        public AboutSynergyView CurrentView { get; set; }

        public AboutSynergyViewModel(ICollectPlugins pluginCollector) {
            PluginCollector = pluginCollector;
            // The commands are built once here and have private setters, so bindings never see
            // them replaced.
            OpenToolsDetailsCommand = new ComposableCommand(OpenToolsDetails);
            OpenSupportInformationCommand = new ComposableCommand(OpenSupportInformation);
            OpenCopyrightInformationCommand = new ComposableCommand(OpenCopyrightInformation);
        }

        public ComposableCommand OpenToolsDetailsCommand { get; private set; }
        public ComposableCommand OpenSupportInformationCommand { get; private set; }
        public ComposableCommand OpenCopyrightInformationCommand { get; private set; }

        void OpenToolsDetails() {
            // Passes on the same collector received by the constructor.
            PluginDetailsWindowFactory.ShowWindow(CurrentView.Parent as System.Windows.Window,
                                                  PluginCollector);
        }

        void OpenSupportInformation() {
            // A fresh view and view model are built on each call, so nothing carries over between
            // openings.
            var pluginDetailsView = new SupportInformationView { DataContext = new SupportInformationViewModel() };
            var dialog = new Common.Utility.DialogBox();
            dialog.Show(pluginDetailsView,
                        "Support Information - GaldaLor Synergy",
                        Resources.Icons.GaldaLorIcon,
                        CurrentView.Parent as System.Windows.Window, false);
        }

        void OpenCopyrightInformation() {
            var copyrightView = new CopyrightView();
            var dialog = new Common.Utility.DialogBox();
            dialog.Show(copyrightView,
                        "GaldaLor Synergy Copyright Information", Resources.Icons.GaldaLorIcon,
                        CurrentView.Parent as System.Windows.Window, false);
        }
    }
}

using GaldaLor.Synergy.Importer.View;
using GaldaLor.Synergy.Importer.Model;
using GaldaLor.Synergy.Importer.ViewModel;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.Importer.Plugin
{
    /// <summary>
    /// Holds its state in static fields, so each wiring call replaces the view models from the
    /// previous one; only the most recently wired view receives PassValuesHandlerMethod updates,
    /// while each wired view's destination bar forwards its active state to its own source bar.
    /// </summary>
    public static class ImporterBehaviorFactory
    {
        private static ButtonBarSourceViewModel buttonBarSourceViewModel = null;
        private static ButtonBarDestinationViewModel buttonBarDestinationViewModel = null;
        private static ImporterPlugin importerPlugin;
        private static ImporterModel model;

        private static ImporterModel ImporterModel
        {
            get;
            set;
        }
        /// <summary>
        /// Important here is the scenarioModel. That is needed even if someone uses the non-external UI
        /// because Importer will be sending its output into the scenario that came up at plugin invocation time--
        /// even if someone switched scenarios in the GUI shortly afterward.
        /// </summary>
        /// <param name="externalCall"></param>
        /// <param name="mainView"></param>
        /// <param name="myPlugin"></param>
        public static void WireAndReturnView(bool externalCall, ImporterView mainView, ImporterPlugin myPlugin, ScenarioModel scenarioModel)
        {
            // When invoked externally the plugin has no owner, so the view gets no
            // ImporterViewModel DataContext and no saving state is reported.
            if (myPlugin.PluginOwner != null)
            {
                mainView.DataContext = new ImporterViewModel(myPlugin.PluginOwner);
                myPlugin.PluginOwner.ReportPluginSavingState(false);
            }
            // The model keeps the scenario passed in here, not whichever scenario is current
            // later, so output goes to the scenario present at invocation.
            model = new ImporterModel(myPlugin.PluginOwner, scenarioModel);

            importerPlugin = myPlugin;

            SystemsViewModel systemsViewModel = new SystemsViewModel(model,mainView);

           

            //Create SourceButtonBarViewModel and SourceButtonBarModel objects
            buttonBarSourceViewModel = new ButtonBarSourceViewModel(model);

            //Passing the SourceButtonBarModel object to the SourceButtonBarViewModel.
            mainView.ButtonBarSourceView.DataContext = buttonBarSourceViewModel;

            mainView.SystemsView.DataContext = systemsViewModel;

            //Create DestinationButtonBarViewModel object
            buttonBarDestinationViewModel = new ButtonBarDestinationViewModel(model,systemsViewModel);
            // The add-system button is shown only for external calls, where adding raises the
            // event that hands results back to the caller.
            buttonBarDestinationViewModel.AddSystemVisibile = (externalCall ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
            // Forwards the destination bar's active state to the source bar created in this same
            // call, so each wired view updates its own source bar.
            ButtonBarSourceViewModel wiredSourceViewModel = buttonBarSourceViewModel;
            buttonBarDestinationViewModel.Active += new ButtonBarDestinationViewModel.PassSelectedValues(isActive => wiredSourceViewModel.IsActive = isActive);

            mainView.ButtonBarDestinationView.DataContext = buttonBarDestinationViewModel;

        }

        public static void PassValuesHandlerMethod(bool isActive)
        {
            buttonBarSourceViewModel.IsActive = isActive;

        }

    }

}

using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.MyPortfolio.Model;
using View = GaldaLor.Synergy.Importer.View;
using ViewModel = GaldaLor.Synergy.Importer.ViewModel;
using System.Windows.Controls;
using GaldaLor.Synergy.Plugin.Interfaces;
using System.ComponentModel;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Importer.Model;
using GaldaLor.Synergy.Importer.ViewModel;

namespace GaldaLor.Synergy.Importer.Plugin
{
    /// <summary>
    /// The Plugin
    /// </summary>
    [Export(typeof(IPlugin))]
    public class ImporterPlugin : IPlugin
    {
        private string pluginId = "GaldaLor.Synergy.Importer";
        private string pluginName = "Importer Beta";
        
        public IPluginContext PluginOwner { get; private set; }

        // IPluginWithMetaData Members
        public string Id
        {
            get { return pluginId; }
        }

        public string Name
        {
            get { return pluginName; }
        }

        public string ButtonText
        {
            get { return pluginName; }
        }

        public Version Version
        {
            get { return new Version(0, 0, 0, 0); }
        }

        /// <summary>
        /// Sorts near the minimum int value, placing this plugin ahead of plugins with ordinary
        /// order values.
        /// </summary>
        int IPlugin.Order
        {
            get { return PluginHelper.ORDER_IMPORTER; }
        }

        public IPluginCategory Category
        {
            get { return PluginHelper.Import; }
        }

        public string MenuText
        {
            get { return Name; }
        }

        public string HelpUrl
        {
            get { return string.Empty; }
        }

        public string SupportEmailAddress
        {
            get { return string.Empty; }
        }


        public ToolbarCloseButtons ToolbarCloseButtons
        {
            get { return (ToolbarCloseButtons.SingleClose); }
        }

        public BitmapImage JumboPluginBitmap
        {
            get { return new BitmapImage(); }
        }

        public BitmapImage LargePluginIcon
        {
            get { return Resources.PluginIcons.Importer64x64 as BitmapImage; }
        }

        public BitmapImage MediumPluginBitmap
        {
            get { return new BitmapImage(); }
        }

        public BitmapImage SmallPluginBitmap
        {
            get { return Resources.PluginIcons.Importer32x32 as BitmapImage; }
        }

        public BitmapImage TinyPluginBitmap
        {
            get { return Resources.PluginIcons.Importer16x16 as BitmapImage; }
        }


        /// <summary>
        /// Determines whether the plugin should be displayed in the UI.
        /// </summary>
        /// <returns></returns>
        public bool IsVisible()
        {
            //Should work the same as IsEnabled
            return (SynergyUserCredentials.Instance.Entitlements.IsEntitlemntValid("synergy_extra3"));
        }
        public bool IsEnabled()
        {
            return SynergyUserCredentials.Instance.Entitlements.IsEntitlemntValid("synergy_extra3");
        }
        /// <summary>
        /// Workspace entry point: stores the owner first because WireAndReturnView reads
        /// PluginOwner to build the view model and report saving state.
        /// </summary>
        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {

            PluginOwner = owner;

            View.ImporterView view = new View.ImporterView();
            ImporterBehaviorFactory.WireAndReturnView(false, view, this,scenarioModel);
            
            return view;
        }

        
    }

    /// <summary>
    /// This is the implementation of the interface IAccessImporterPlugin that other plugins or scenario windows will use to invoke Importer.
    /// 
    /// In parameter, an ScenarioModel. This is needed so Importer can read the scenario
    /// In out parameter, an array of parameters. The first tells Importer what type of plugin is 
    /// communicating back--that's all for now.
    ///
    /// </summary>
    [Export(typeof(IAccessImporterPlugin))]
    public class ImporterPluginDefination : IAccessImporterPlugin
    {
        DialogBox dialog;
        ImporterModel importerModel;
        Window dialogParentWindow;
        ScenarioModel scenarioModel;
        object[] args;
        bool resultSent;

        /// <summary>
        /// If you come here through the interface, the parameter scenarioModel is an object that is cast
        /// as a ScenarioModel. The parameter array contains things you and Importer need to communicate.
        /// 
        /// Scenario model needs to be a parameter because one call that this makes starts a new scenario -
        /// and we need to know which is the old one at the time the call is made.
        /// </summary>
        /// <param name="scenarioModel"> This is strictly input only</param>
        /// <param name="args"> This is inout. The first slot is the data type, the second is the window returning the data. </param>
        public void ShowDialog(object scenarioModel, object[] args)
        {
            // args must have at least two slots; slot 1 is an optional parent window and must be a
            // Window when set, or the cast throws.
            dialogParentWindow = null;
            if (args[1] != null)
            {
                dialogParentWindow = (Window)args[1];
            }
            this.args = args;
            this.scenarioModel = scenarioModel as ScenarioModel;
            // Reset for each dialog so a reused instance can send results again.
            resultSent = false;
            dialog = new DialogBox();
            // A fresh plugin with no PluginOwner, so wiring skips the owner-only setup and the
            // import runs detached from the workspace.
            ImporterPlugin plugin = new ImporterPlugin();
            View.ImporterView view = new View.ImporterView();
            ImporterBehaviorFactory.WireAndReturnView(true, view, plugin, this.scenarioModel);

            // The model is taken from the destination bar's DataContext because WireAndReturnView
            // keeps it in a private static field.
            importerModel = ((ViewModel.ButtonBarDestinationViewModel)view.ButtonBarDestinationView.DataContext).ImporterModel;

            importerModel.AddSystemExternalCall += new EventHandler<ImporterModel.SystemEventArgs>(importerModel_AddSystemExternalCall);

            dialog.IsDialogBox = false;
            dialog.Resize = ResizeMode.CanResize;
            // Shown modeless, so ShowDialog returns right away and results arrive later through
            // the event handlers below.
            dialog.Show(view, "Importer", null, dialogParentWindow, false);


            // Subscribed after Show, so a close click that arrives before this line would not
            // deliver results.
            dialog.IconCloseHandler += new DialogBox.OnIconCloseClick(dialog_iconCloseHandler);

        }

        /// <summary>
        /// importerModel_AddSystemExternalCall is the event handler for a "ADD TO WORKSPACE" button click
        /// in the middle pane (EXTERNAL CALL) of the Importer interface.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void importerModel_AddSystemExternalCall(object sender, ImporterModel.SystemEventArgs e)
        {
            //Drop Importer's interface.
            if (dialog != null)
            {
                // Closes before sending results; if closing also raises the icon close handler,
                // resultSent stops a second delivery.
                dialog.Close();
            }

            UpdateImporterResult();
        }

        /// <summary>
        /// Handles the close icon of the DialogBox.
        /// </summary>
        /// <param name="strValue"></param>
        public void dialog_iconCloseHandler(string strValue)
        {
            UpdateImporterResult();
        }

        /// <summary>
        /// Passes the imported model and its metadata to the result receiver matching the caller type.
        /// resultSent makes sure the results are passed out only once.
        /// </summary>
        public void UpdateImporterResult()
        {
            // Both the add-system event and the close icon end here, and the caller must get
            // results exactly once.
            if (!resultSent)
            {
                ImporterPluginDefinition myImporterPlugin;

                myImporterPlugin = new ImporterPluginDefinition();

                // Slot 0 picks the receiving caller type; a null slot throws here, and an
                // unmatched value sends nothing yet still marks the result sent.
                string title = args[0].ToString();

                // Whatever comes back to Importer is converted to a simple pair of data structures.
                AsupSearchAndParseControl.ResultsAcceptedEventArgs results = new AsupSearchAndParseControl.ResultsAcceptedEventArgs(
                    importerModel.PortableModel, 
                    importerModel.AsupMetaData);
                       
                    
                switch (title)
                {
                    case "SDS":
                        {
                            // Only the first SDS receiver gets the results because of the break
                            // inside the loop; with no receivers nothing is sent.
                            foreach (IGetImporterPluginResultsSDS method in myImporterPlugin.ISDS)
                            {
                                method.SDSResult(results, args);
                                break;
                            }
                            break;
                        }
                    case "SEA":
                        {
                            // Assumes a SEA receiver was provided; if it is null this call throws
                            // before resultSent is set.
                            myImporterPlugin.ISEA.SEAResult(results, args);
                            break;
                        }
                    case "SDS4":
                        {
                            myImporterPlugin.ISDS4.SDS4Result(results, args);
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
                // Set only after dispatch, so an exception while dispatching leaves it false and a
                // later close tries to deliver again.
                resultSent = true;
            }
        }
    }
}

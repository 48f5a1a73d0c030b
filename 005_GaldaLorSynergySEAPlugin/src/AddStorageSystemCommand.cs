/*
 * Lets the user add storage systems to the shared SEAModel once a customer name is entered.
 * AddStorageSystemToList checks the name, then hosts a Windows Forms search-and-parse control
 * inside a WPF dialog. When the user accepts parsed results, the handler turns them into storage
 * systems, appends only those with new SystemIds, enables the report button and closes the dialog.
 * The dialog is kept in a field because the handler that closes it runs later, on the control's
 * event, so AddStorageSystemToList must run before any ResultsAccepted event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.SEA.Model;
using GaldaLor.Synergy.SEA.ReportGenerator;
using GaldaLor.Synergy.SEA.View;
using SED=System.Drawing;
using SWM=System.Windows.Media;
using ST=System.Text;
using SW=System.Windows;

namespace GaldaLor.Synergy.SEA.Plugin
{
    /// <summary>
    /// Append Storage system to a StorageSystem list
    /// </summary>
    public class AddStorageSystemCommand
    {
        #region Private Members

        private SEAView main;
        private PortableModel model;
        /// <summary>
        /// Created anew on each AddStorageSystemToList call and closed by the results handler, so
        /// the handler always closes the most recently shown dialog.
        /// </summary>
        private DialogBox dialogBox;
        IEnumerable<AsupMetaData> provider;

        #endregion
        #region Constructor

        public AddStorageSystemCommand(SEAView mainView, SEAModel seaModel)
        {
            main = mainView;
            this.SEAModel = seaModel;
            // The command runs AddStorageSystemToList; SEABehaviorFactory binds it to the Add
            // Storage System button.
            AddStorageSystem = new ComposableCommand(AddStorageSystemToList);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Property AddStorageSystem
        /// </summary>
        public ComposableCommand AddStorageSystem { get; private set; }

        internal SEAModel SEAModel { get; private set; }

        #endregion

        public void AddStorageSystemToList()
        {
            string strCustomerName = string.Empty;
            strCustomerName = main.CustomerInformationView.CustomerNameTextBox.Text.Trim();

            // Check Customer Name is empty or not. If it is empty display error.
            if (strCustomerName == null || strCustomerName == string.Empty)
            {
                // A blank or whitespace-only name stops here, before any dialog is built, because
                // the text was trimmed to empty.
                SW.MessageBox.Show("Please fill the Customer Name", "Error", SW.MessageBoxButton.OK, SW.MessageBoxImage.Hand);
                return;
            }
           
            // Search is enabled only when the framework context equals FrameworkContext.Asup;
            // otherwise the control is shown with search turned off.
            var control = new AsupSearchAndParseControl
                {
                    Dock = System.Windows.Forms.DockStyle.Fill,
                    Font = new SED.Font("Arial", 9.75F, SED.FontStyle.Regular, SED.GraphicsUnit.Point, ((byte)(0))),
                    Location = new SED.Point(0, 0),
                    Name = "asupSearchAndParseControl1",
                    SearchEnabled = FrameworkContextTools.GetFrameworkContext().Equals(FrameworkContext.Asup),
                    Size = new SED.Size(777, 359),
                    TabIndex = 1,
                   
                };
            control.ResultsAccepted += AsupSearchAndParseControl_ResultsAccepted;
            dialogBox = new DialogBox();
            
            var addStorageSystemView = new AddStorageSystems(control)
                                                      {
                                                          CloseDialogBox = new ComposableCommand(dialogBox.Close),
                                                          Height = 515,
                                                          Width = 655
                                                      };
            dialogBox.ToolWindowStyle = SW.WindowStyle.SingleBorderWindow;
            // The main view's parent is passed as the owner when it is a WPF Window; any other
            // parent becomes null through the as cast.
            dialogBox.Show(addStorageSystemView, "GaldaLor Synergy", Resources.Icons.GaldaLorIcon, ((SW.Controls.Control)main).Parent as SW.Window, false);
        }

        private void AsupSearchAndParseControl_ResultsAccepted(object sender, AsupSearchAndParseControl.ResultsAcceptedEventArgs e)
        {
            model = e.Model;
            // Every generated system takes the GenerationDate of the first metadata entry, so
            // First needs at least one entry.
            provider = e.AsupMetaData;

            //skip repeated systems
            var systems = model.GenerateStorageSystem(provider.First().GenerationDate);
            // The duplicate check reads the live StorageSystems list, so a system repeated within
            // one batch is added once. For example, incoming ids A, B, A against an existing B add
            // just A.
            foreach (var storageSystem in systems)
            {
                var sys = SEAModel.StorageSystems;
                if (sys.Where(sys1 => sys1.SystemId == storageSystem.SystemId).Count() == 0)
                {
                    SEAModel.StorageSystems.Add(storageSystem);
                }
            }
            // The button is enabled even when every accepted system was a duplicate.
            this.main.ButtonBarView.GenerateReportButton.IsEnabled = true;
            dialogBox.Close();
        }
    }
}

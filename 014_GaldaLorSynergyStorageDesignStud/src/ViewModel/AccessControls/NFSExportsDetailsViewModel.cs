/*
 * Editor model for one NFS export that keeps the export's Controller, Volume, Qtree and
 * RelativePath consistent with each other. The constructor records the export's current
 * Controller, Volume and Qtree, then subscribes to its PropertyChanged event. When one of those
 * three values changes, the handler compares the new value with the recorded one and clears the
 * values that depend on it. The storage browser command lets the user pick a controller, volume or
 * qtree, then writes that item and its parents into the export from the top of the hierarchy down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using PostSharp.Extensibility;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.View;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using DialogBox = GaldaLor.Synergy.BootStrap.Utility.DialogBox;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    #region Class NFSExportsDetailsViewModel
    public class NFSExportsDetailsViewModel : EditorViewModelBase
    {
        #region Fields

        private ScenarioModel model;
        private NFSExport nfsExport;
        private ComposableCommand openStorageBrowserCommand;
        private Controller previousController;
        private Volume previousVolume;
        private Qtree previousQtree;
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Create An instance of NFS export details view model
        /// </summary>
        /// <param name="nfs">the associated NFS export</param>        
        /// <param name="scenarioModel">It is scenario model</param>
        public NFSExportsDetailsViewModel(NFSExport nfs, ScenarioModel scenarioModel)
        {
            this.ObjectTitle = "NFS Export Details";
            this.model = scenarioModel;
            // EditingObject and NFSExport both refer to the same export, so edits made through
            // either reach the same object.
            this.EditingObject = this.NFSExport = nfs;
            this.AttachCommads();
            // These baselines are recorded before the handler is attached, so the first change is
            // compared against the export's starting values.
            this.previousController = nfs.Controller;
            this.previousVolume = nfs.Volume;
            this.previousQtree = nfs.Qtree;
            this.NFSExport.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OnNFSExportPropertyChange);
        }

        #endregion Constructors

        #region Properties

        #region ViewModel Properties

        /// <summary>
        /// It is used to get and set NFS Export
        /// </summary>
        public NFSExport NFSExport
        {

            get
            {
                return this.nfsExport;
            }
            private set
            {
                this.nfsExport = value;
            }
        }

        /// <summary>
        /// To host all controllers of the scenario's storage systems
        /// </summary>
        public IEnumerable<Controller> Controllers
        {
            get
            {
                // Flattens the controllers of every storage system in the scenario. The query is
                // evaluated again on each enumeration, so it reflects the model as it is at that
                // time.
                return this.model.StorageSystems.SelectMany(system => system.Controllers);
            }
        }


        #endregion

        #endregion Properties

        #region Methods

        /// <summary>
        /// Create user interface for NFS export details
        /// </summary>
        /// <returns>Returns new instance of NFS export details view</returns>
        public override UserControl CreateView()
        {
            return new NFSExportsDetailsView();
        }

        private void OnNFSExportPropertyChange(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is the export this handler is attached to; each new value is compared
            // with the value remembered before the change.
            NFSExport tempNFSExport = sender as NFSExport;

            // Each branch first swaps the stored previous value for the new one, then clears the
            // dependent values only if the new value is null or differs. For example, with a
            // stored Controller A, picking B clears Volume and RelativePath, while picking A again
            // leaves them unchanged.
            if (e.PropertyName == "Controller")
            {
                Controller previous = this.previousController;
                this.previousController = NFSExport.Controller;
                // The null test comes first, so Equals is never called on a null Controller; a
                // null Controller always clears its dependants.
                if (NFSExport.Controller == null || !tempNFSExport.Controller.Equals(previous))
                {
                    // If the export raises PropertyChanged for this assignment, the Volume branch
                    // then runs and clears Qtree as well.
                    this.NFSExport.Volume = null;
                    this.NFSExport.RelativePath = string.Empty;
                }
            }
            else if (e.PropertyName == "Volume")
            {
                Volume previous = this.previousVolume;
                this.previousVolume = NFSExport.Volume;
                if (NFSExport.Volume == null || !tempNFSExport.Volume.Equals(previous))
                {
                    this.NFSExport.Qtree = null;                    
                    this.NFSExport.RelativePath = string.Empty;
                }
            }
            else if (e.PropertyName == "Qtree")
            {
                Qtree previous = this.previousQtree;
                this.previousQtree = NFSExport.Qtree;
                if (NFSExport.Qtree == null || !tempNFSExport.Qtree.Equals(previous))
                {                    
                    this.NFSExport.RelativePath = string.Empty;
                }
            }
        }

        public ComposableCommand OpenStorageBrowserCommand
        {
            get
            {
                return openStorageBrowserCommand;
            }
            private set
            {
                openStorageBrowserCommand = value;
            }
        }

        private void AttachCommads()
        {
            this.OpenStorageBrowserCommand = new ComposableCommand(OpenStorageBrowser);
        }

        private void OpenStorageBrowser()
        {
            DialogBox dialog = new DialogBox();
            var browser = new StorageSystemsBrowserView();            
            var browserModel = new StorageSystemsBrowserViewModel(model);
            
            // The browser closes the dialog through this command, which is how a selection ends
            // the dialog.
            browserModel.CloseDialogBox = new ComposableCommand(dialog.Close);

            browser.DataContext = browserModel;
            
            dialog.Show(browser, "Storage Browser");

            // The selection is read only after Show returns. A null selection leaves the export as
            // it was.
            if (browserModel.SelectedItem != null)
            {
                if (browserModel.SelectedItem is Controller)
                {
                    // The parents are assigned before the child. Setting a different Controller
                    // clears Volume through the change handler, so assigning Volume afterwards
                    // keeps the chosen one.
                    this.NFSExport.Controller = browserModel.SelectedItem as Controller;
                }
                else if (browserModel.SelectedItem is Volume)
                {
                    Volume volume = browserModel.SelectedItem as Volume;
                    this.NFSExport.Controller = volume.Aggregate.Controller;
                    this.NFSExport.Volume = volume;
                }
                else if (browserModel.SelectedItem is Qtree)
                {
                    Qtree qtree = browserModel.SelectedItem as Qtree;
                    // The controller is reached through the volume's aggregate, so the export's
                    // Controller, Volume and Qtree all describe one path.
                    this.NFSExport.Controller = qtree.Volume.Aggregate.Controller;
                    this.NFSExport.Volume = qtree.Volume;
                    this.NFSExport.Qtree = qtree;
                }
            }
        }
        #endregion

    }
    #endregion
}

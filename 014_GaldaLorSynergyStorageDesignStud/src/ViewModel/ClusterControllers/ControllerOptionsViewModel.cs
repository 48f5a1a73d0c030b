/*
 * Wraps one storage system so each of its one or two controllers gets a UI-library options editor,
 * and lets selected options be copied to the other controller or across the cluster. The
 * constructor subscribes to the system's PropertyChanged, builds the nodes and editors from the
 * current controllers, then creates the commands. A change event with no property name rebuilds
 * the nodes and editors. Copying reads the selected options from the editor that IsPrimarySelected
 * picks. The other node of the pair is updated through its editor, and other cluster controllers
 * have the value written into their Options. Dispose removes the subscription.
 */
using System;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using UILibraryViewModel = GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Exposes a view a single StorageSystem's options for editing.
    /// Each view is a collection of custom values editors for specific options for
    /// one storage system controller.
    ///
    /// The editor views are re-constructed when the underlying model data is refreshed
    /// as a whole. Edited values are not written straight to the model, and binding
    /// alone would not update the default values, so the sub views are rebuilt instead.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class ControllerOptionsViewModel : IDisposable
    {
        /// <summary>
        /// The system being edited; its PropertyChanged handler stays attached from construction
        /// until Dispose.
        /// </summary>
        private readonly StorageSystem storageSystem;
        public ControllerOptionsViewModel(StorageSystem system)
        {
            storageSystem = system;
            ((System.ComponentModel.INotifyPropertyChanged)storageSystem).PropertyChanged += StorageSystem_PropertyChanged;
            // When the system has no Model, the nodes and editors stay null until a later
            // whole-object refresh.
            PullValuesFromStorageSystem();
            AttachCommands();
        }

        public Controller PrimaryNode { get; private set; }
        public Controller PartnerNode { get; private set; }
        /// <summary>
        /// Read live from the storage system, unlike HasTwoControllers, which changes only when
        /// values are pulled.
        /// </summary>
        public Visibility IsHAPair
        {
            get { return storageSystem == null || !storageSystem.HasTwoControllers ? Visibility.Collapsed : Visibility.Visible; }
        }
        public bool HasTwoControllers { get; private set; } 
        public bool IsClustered
        {
            get
            {
                return storageSystem.Cluster != null;
            }
        }                
        /// <summary>
        /// Chooses the source side for both copy commands: true copies from the primary editor,
        /// false from the partner editor.
        /// </summary>
        public bool IsPrimarySelected { get; set; }        
        public UILibraryViewModel.ControllerOptionsViewModel ControllerOptionsViewModelPrimary { get; private set; }
        public UILibraryViewModel.ControllerOptionsViewModel ControllerOptionsViewModelPartner { get; private set; }       
        public ComposableCommand CopyOptionToPartnerCommand { get; private set; }
        public ComposableCommand CopyOptionToClusterCommand { get; private set; }

        private void PullValuesFromStorageSystem()
        {
            if (storageSystem.Model == null) return;
            // ElementAtOrDefault yields null past the end, so a single-controller system leaves
            // PartnerNode null, its editor null and HasTwoControllers false.
            PrimaryNode = storageSystem.Controllers.ElementAtOrDefault(0);
            PartnerNode = storageSystem.Controllers.ElementAtOrDefault(1);
            ControllerOptionsViewModelPrimary = MakeSubViewIfPossible(PrimaryNode);
            ControllerOptionsViewModelPartner = MakeSubViewIfPossible(PartnerNode);
            HasTwoControllers = PartnerNode != null;
        }

        private static UILibraryViewModel.ControllerOptionsViewModel MakeSubViewIfPossible(Controller controller)
        {
            if (controller == null) return null;
            return new UILibraryViewModel.ControllerOptionsViewModel(controller);
        }

        private void StorageSystem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Only a null or empty property name, meaning the whole object changed, triggers a
            // rebuild; single-property changes do not.
            if (String.IsNullOrEmpty(args.PropertyName))
            {
                PullValuesFromStorageSystem();
            }
        }

        private void AttachCommands()
        {
            CopyOptionToPartnerCommand = new ComposableCommand(CopyOptionToPartner);
            CopyOptionToClusterCommand = new ComposableCommand(CopyOptionToCluster);
        }

        private void CopyOptionToPartner()
        {
            // With the primary selected, options flow from the primary editor into the partner
            // editor; otherwise the reverse.
            var options = IsPrimarySelected ? ControllerOptionsViewModelPrimary.SelectedOptions : ControllerOptionsViewModelPartner.SelectedOptions;
            var partnerViewModel = IsPrimarySelected ? ControllerOptionsViewModelPartner : ControllerOptionsViewModelPrimary;
            options.ToList().ForEach(option =>
            {
                // Finds the target editor whose Key equals the option's key, taking the first
                // match.
                var editor = partnerViewModel.Options.Where(key => key.Key == option.Key).FirstOrDefault();
                editor.Value = option.Value;
                // Raises change notification so the view shows the copied value, which lives only
                // in the editor.
                editor.NotfityPropertyChanged();
            }
            );
        }

        private void CopyOptionToCluster()
        {
            var options = IsPrimarySelected ? ControllerOptionsViewModelPrimary.SelectedOptions : ControllerOptionsViewModelPartner.SelectedOptions;
            // Picks the partner controller whose options live in an editor rather than the model.
            // With the primary selected, that is the last controller of a pair, or none on a
            // single controller; otherwise the first.
            var partnerController = !IsPrimarySelected ? storageSystem.Controllers.First() : (storageSystem.HasTwoControllers ? storageSystem.Controllers.Last() : null);
            // Visits every selected option against every controller of every system in the
            // cluster.
            options.ToList().ForEach(option => 
                storageSystem.Cluster.StorageSystems.ToList().ForEach(system =>
                    system.Controllers.ToList().ForEach(controller =>
                    {
                        // Controllers are matched by Identifier, so the pair's partner is updated
                        // through its editor.
                        if (partnerController != null && controller.Identifier == partnerController.Identifier)
                        {
                            var partnerViewModel = IsPrimarySelected ? ControllerOptionsViewModelPartner : ControllerOptionsViewModelPrimary;
                            var editor = partnerViewModel.Options.Where(key => key.Key == option.Key).FirstOrDefault();
                            editor.Value = option.Value;
                            editor.NotfityPropertyChanged();
                        }
                        else
                        {
                            // Every controller that is not the pair's partner, including the
                            // source controller itself, gets the value written straight into its
                            // Options under the option's key.
                            controller.Options[option.Key] = option.Value;
                        }
                    })));
        }

        /// <summary>
        /// Detaching the handler stops whole-object refreshes from rebuilding this view model's
        /// editors.
        /// </summary>
        public void Dispose()
        {
            ((System.ComponentModel.INotifyPropertyChanged)storageSystem).PropertyChanged -= StorageSystem_PropertyChanged;
        }

    }
}

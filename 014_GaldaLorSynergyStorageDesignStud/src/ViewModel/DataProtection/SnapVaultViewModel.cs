/*
 * Shows the SnapVault relationships of one scenario model in a details view, in two lists:
 * SnapVault objects whose source sits on a storage system with IsCMode false, and XDP-type
 * SnapMirror objects sourced from VServer volumes. The shared constructor registers weak listeners
 * on SnapMirror CronJob changes and on the replication relationship collections of controllers and
 * VServer volumes. ReceiveWeakEvent answers each such event by re-raising both list properties.
 * Selecting a SnapMirror enables the detail fields and refreshes the cron job list, which
 * GetCluster then uses to scope OpenCronJobs. Delete removes each complete selection in its own
 * undo group.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using static GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport.Enums;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    [EditorIsDefault]
    public class SnapVaultViewModel : DataProtectionViewModelBase, IWeakEventListener
    {
        #region Fields

        private ScenarioModel model;
        private ComposableCommand gridRowDoubleClickCommand;

        private ComposableCommand deleteCommand;

        private ComposableCommand openCronJobsCommand;

        private bool isTextEnabled;

        private SnapVault selectedSnapVault;

        private SnapMirror selectedSnapMirror;

        #endregion Fields

        #region Constructors

        public SnapVaultViewModel(SnapVault snapMirror) : this(snapMirror, null)
        {
        }

        public SnapVaultViewModel(ScenarioModel model) : this(model, null)
        {
        }

        /// <summary>
        /// The scenario comes from the relationship itself, so snapVault.Model must be a
        /// ScenarioModel or the cast throws InvalidCastException.
        /// </summary>
        public SnapVaultViewModel(SnapVault snapVault, IControlOverallNavigation nav) : this((ScenarioModel)snapVault.Model, nav)
        {
        }

        /// <summary>
        /// Parameterized constructor that serves as the shared constructor of this class
        /// </summary>
        public SnapVaultViewModel(ScenarioModel model, IControlOverallNavigation nav)
        {
            ObjectTitle = "SnapVault Details";
            mainViewModel = nav;
            this.model = model;

            // The shared relationship view model is fixed to the SnapVault protection type for
            // this editor.
            DataProtectionRelationshipViewModel = new DataProtectionRelationshipViewModel(this.model, DataProtectionType.SnapVault);

            // Start Listening to ModelObject Changes
            model.OfType<SnapMirror>().ToList().ForEach(s => PropertyChangedEventManager.AddListener(s, this, "CronJob"));

            // Only objects present at construction are subscribed, and WPF weak event managers let
            // these model collections be added to or cleared without keeping this view model
            // alive.
            model.StorageSystems.ToList().ForEach(s => s.Controllers.ToList().ForEach(c => CollectionChangedEventManager.AddListener(c.SnapshotReplicationRelationships, this)));

            model.OfType<VServer>().ToList().ForEach(s => s.Volumes.ToList().ForEach(v =>
                                                                                     CollectionChangedEventManager.AddListener(v.SnapshotReplicationRelationships, this)));

            // Commands are built last, after the model and listeners are in place.
            AttachCommand();
        }

        #endregion Constructors

        #region Methods

        public override UserControl CreateView()
        {
            return new SnapVaultView();
        }

        #endregion Methods

        #region Properties

        public DataProtectionRelationshipViewModel DataProtectionRelationshipViewModel { get; private set; }

        public IEnumerable<SnapVault> SnapVaults
        {
            get
            {
                // Sources are cast to BelongsToModel and must belong to this same model. A source
                // that is not a Volume is treated as a Qtree and judged by the storage system
                // above its volume. Sorting is by controller name, so a volume on controller "b"
                // sorts after a qtree whose volume sits on controller "a".
                return model.OfType<SnapVault>()
                            .Where(s => ((BelongsToModel)s.Source).Model == model)
                            .Where(s => s.Source is Volume ? !(s.Source as Volume).Aggregate.Controller.StorageSystem.IsCMode : !(s.Source as Qtree).Volume.Aggregate.Controller.StorageSystem.IsCMode)
                            .OrderBy(s => s.Source is Controller ? (s.Source as Controller).Name : s.Source is Volume ? (s.Source as Volume).Aggregate.Controller.Name : s.Source is Qtree ? (s.Source as Qtree).Volume.Aggregate.Controller.Name : string.Empty);
            }
        }

        public IEnumerable<SnapMirror> ClusteredSnapVaults
        {
            get
            {
                // Only volume sources under a VServer with RelationshipType exactly "XDP" pass, so
                // the VServer is never null in the ordering by cluster name.
                return model.OfType<SnapMirror>()
                            .Where(s => ((BelongsToModel)s.Source).Model == model)
                            .Where(s => s.Source is Volume && (s.Source as Volume).VServer != null && "XDP".Equals(s.RelationshipType))
                            .OrderBy(s => s.Source is Volume ? (s.Source as Volume).VServer.Cluster.Name : string.Empty);
            }
        }

        public IEnumerable<CronJob> CronJobs
        {
            get
            {
                // Jobs on the selected mirror's cluster and jobs with no cluster are both offered.
                // With no selection, or a source that is not a VServer volume, the list is empty.
                return (SelectedSnapMirror != null && SelectedSnapMirror.Source is Volume && (SelectedSnapMirror.Source as Volume).VServer != null)
                    ? model.OfType<CronJob>().Where(c => c.Cluster == (SelectedSnapMirror.Source as Volume).VServer.Cluster || c.Cluster == null)
                    : Enumerable.Empty<CronJob>();
            }
        }

        public ComposableCommand GridRowDoubleClickCommand
        {
            get { return gridRowDoubleClickCommand; }
            private set { gridRowDoubleClickCommand = value; }
        }

        public ComposableCommand DeleteCommand
        {
            get { return deleteCommand; }
            private set { deleteCommand = value; }
        }

        public ComposableCommand OpenCronJobsCommand
        {
            get { return openCronJobsCommand; }
            private set { openCronJobsCommand = value; }
        }

        public bool IsTextEnabled
        {
            get { return isTextEnabled; }
            // The unwoven aspect raises nothing; the details fields follow this flag.
            private set { isTextEnabled = value; OnPropertyChanged("IsTextEnabled"); }
        }

        public SnapVault SelectedSnapVault
        {
            get { return selectedSnapVault; }
            // No change notification is raised here; Delete reads the current value directly.
            set { selectedSnapVault = value; }
        }

        public SnapMirror SelectedSnapMirror
        {
            get { return selectedSnapMirror; }
            set
            {
                selectedSnapMirror = value;
                // Any selection, including null, enables the detail fields.
                IsTextEnabled = true;
                // The cron job combo's selection reads SelectedSnapMirror.CronJob.
                OnPropertyChanged("SelectedSnapMirror");
                // Display new set of CronJobs relevant to this Svm
                OnPropertyChanged("CronJobs");
            }
        }
        #endregion Properties

        #region Utility Methods

        private void AttachCommand()
        {
            // A double-clicked row enables its fields, as in SnapMirrorViewModel.
            GridRowDoubleClickCommand = new ComposableCommand(() => IsTextEnabled = true);
            DeleteCommand = new ComposableCommand(Delete);
            OpenCronJobsCommand = new ComposableCommand(OpenCronJobs);
        }

        private void Delete()
        {
            // A relationship missing either end is left in place.
            if (SelectedSnapVault != null && SelectedSnapVault.Source != null && SelectedSnapVault.Destination != null)
            {
                model.UndoProvider.BeginUndoGroup("Deleted SnapVault relationship.");
                SelectedSnapVault.Delete();
                model.UndoProvider.EndUndoGroup();
            }
            // The check runs even after a SnapVault was deleted, so with both selections complete
            // one call removes two relationships, each undoable separately.
            if (SelectedSnapMirror != null && SelectedSnapMirror.Source != null && SelectedSnapMirror.Destination != null)
            {
                model.UndoProvider.BeginUndoGroup("Deleted SnapVault relationship.");
                SelectedSnapMirror.Delete();
                model.UndoProvider.EndUndoGroup();
            }
        }

        public bool ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
        {
            // Any event, whether a CronJob change or a collection change, refreshes both lists.
            // Returning true tells the event manager the event was handled.
            this.OnPropertyChanged("SnapVaults");
            this.OnPropertyChanged("ClusteredSnapVaults");
            return true;
        }

        public override bool CheckAppropriateUIContext(object context)
        {
            // Returns false for every context.
            return false;
        }

        public override void OpenAppropriateUIContext(object context)
        {
            mainViewModel = context as IControlOverallNavigation;
            // The Storage System breadcrumb is added only when missing, so repeated opens don't
            // stack duplicates before navigation.
            if (EditorViewModelTempBase.FindBreadCrumb("Storage System", mainViewModel) == null)
            {
                mainViewModel.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
            }

            var dataProtectionNavigationViewModel = NavigateTo(mainViewModel);
            dataProtectionNavigationViewModel.NavigateToSnapVault();
        }

        private Cluster GetCluster()
        {
            // The fallback reads CronJobs under the same condition, where that list is empty. So
            // whenever the first branch fails, the result is null.
            return (SelectedSnapMirror != null && SelectedSnapMirror.Source is Volume && (SelectedSnapMirror.Source as Volume).VServer != null)
                ? (SelectedSnapMirror.Source as Volume).VServer.Cluster
                : CronJobs.Select(c => c.Cluster).FirstOrDefault();
        }

        public void OpenCronJobs()
        {
            // The cluster is resolved at call time from the current SnapMirror selection.
            OpenCronJobs(GetCluster());
        }
        #endregion Utility Methods
    }
}

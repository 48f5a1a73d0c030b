using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    /// <summary>
    /// ViewModel for relationships
    /// </summary>
    [EditorIsDefault]
    public class SnapMirrorViewModel : DataProtectionViewModelBase, IWeakEventListener
    {
        #region Private Fields

        private ScenarioModel model;
        private SnapMirror selectedSnapMirror;
        private bool isTextEnabled;

        #endregion Private Fields

        #region Superclass Overrides

        /// <summary>
        /// Create view for <see cref="SnapMirrorViewModel"/>
        /// </summary>
        /// <returns></returns>
        public override UserControl CreateView()
        {
            return new SnapMirrorView();
        }

        #endregion Superclass Overrides

        #region Autoproperties

        /// <summary>
        /// Gets the DataProtectionRelationshipViewModel object
        /// </summary>
        public DataProtectionRelationshipViewModel
            DataProtectionRelationshipViewModel { get; private set; }

        /// <summary>
        /// Gets the snapmirror  relationships enumerable list for 7-mode or cmode
        /// </summary>
        public IEnumerable<SnapMirror> SnapMirrors
        {
            get
            {
                // Only relationships whose source belongs to this model are listed. Infinite
                // volumes are always excluded, and so are sources on clustered systems. A source
                // that is neither a volume nor an infinite volume is cast to Qtree, so any other
                // source type would throw here.
                return model.OfType<SnapMirror>().Where(s => ((BelongsToModel)s.Source).Model == model)
                    .Where(s =>
                        s.Source is InfiniteVolume ?
                        false :
                        s.Source is Volume ?
                        !(s.Source as Volume).Aggregate.Controller.StorageSystem.IsCMode :
                        !(s.Source as Qtree).Volume.Aggregate.Controller.StorageSystem.IsCMode)
                    .OrderBy(s => s.Source is Volume ?
                                ((Volume)s.Source).Aggregate.Controller.Name :
                                s.Source is Qtree ?
                                ((Qtree)s.Source).Volume.Aggregate.Controller.Name :
                                string.Empty);
            }
        }

        /// <summary>
        ///  Gets the snapmirror  relationships enumerable list clusterwise
        /// </summary>
        public IEnumerable<SnapMirror> ClusteredSnapMirrors
        {
            get
            {
                // Only volume sources that sit in a VServer are listed, and XDP relationships are
                // left out. The string comparison is case sensitive, so "xdp" would still be
                // listed. The sort key falls back to an empty string, which sorts before any
                // cluster name.
                return model.OfType<SnapMirror>().Where(s => ((BelongsToModel)s.Source).Model == model)
                    .Where(s => s.Source is Volume && (s.Source as Volume).VServer != null && !"XDP".Equals(s.RelationshipType))
                    .OrderBy(s => s.Source is Volume ? ((Volume)s.Source).VServer.Cluster.Name : string.Empty);
            }
        }

        /// <summary>
        /// Gets the cron jobs for selected snapmirror
        /// </summary>
        public IEnumerable<CronJob> CronJobs
        {
            get
            {
                // Jobs are offered only for a volume source inside a VServer. Qtree and classic
                // system sources get an empty list rather than null, so bindings never see null.
                if (SelectedSnapMirror != null &&
                  SelectedSnapMirror.Source is Volume &&
                  (SelectedSnapMirror.Source as Volume).VServer != null)
                {
                    // Jobs tied to the source's cluster are included, and so are jobs with no
                    // cluster at all.
                    return model.OfType<CronJob>().Where(
                    c => c.Cluster == (SelectedSnapMirror.Source as Volume).VServer.Cluster ||
                    c.Cluster == null);
                }

                return Enumerable.Empty<CronJob>();
            }
        }

        /// <summary>
        /// Gets a list of retries
        /// </summary>
        public List<string> Retries { get; private set; }

        /// <summary>
        /// Gets a list of types
        /// </summary>
        public List<string> Types { get; private set; }

        string[] retries = new string[] { "always" };

        string[] types = new string[] { "LS", "DP" };

        /// <summary>
        /// Gets the Grid row double click command.
        /// </summary>
        /// <value> The Grid row double click command.</value>
        public ComposableCommand GridRowDoubleClickCommand { get; private set; }

        /// <summary>
        /// Gets the Delete command.
        /// </summary>
        /// <value> The Delete command.</value>
        public ComposableCommand DeleteCommand { get; private set; }

        /// <summary>
        /// Gets the OpenCronJobs command.
        /// </summary>
        /// <value> The OpenCronJobs command.</value>
        public ComposableCommand OpenCronJobsCommand { get; private set; }

        /// <summary>
        /// Gets a value indicating whether to enable <c> IsTextEnabled </c> or not.
        /// </summary>
        /// <value>
        /// The IsTextEnabled.
        /// </value>
        public bool IsTextEnabled
        {
            get { return isTextEnabled; }
            // The unwoven aspect raises nothing; the details fields follow this flag.
            private set { isTextEnabled = value; OnPropertyChanged("IsTextEnabled"); }
        }

        /// <summary>
        /// Gets or sets the selected snapMirror.
        /// </summary>
        /// <value>
        /// The SelectedSnapMirror.
        /// </value>
        public SnapMirror SelectedSnapMirror
        {
            get
            {
                return selectedSnapMirror;
            }

            set
            {
                selectedSnapMirror = value;
                // Any assignment enables the text fields, including setting the selection to null.
                IsTextEnabled = true;
                // The schedule fields, the cron job list and the type all depend on the selection,
                // so the view is told to re-read them.
                OnPropertyChanged("SelectedSnapMirror");
                OnPropertyChanged("CronJobs");
                OnPropertyChanged("SnapMirrorRelationShipType");
            }
        }

        /// <summary>
        /// Gets or sets the relationship type of the
        /// selected SnapMirror.
        /// </summary>
        public string SnapMirrorRelationShipType
        {
            get
            {
                if (SelectedSnapMirror != null)
                {
                    if (!string.IsNullOrEmpty(SelectedSnapMirror.RelationshipType))
                    {
                        return SelectedSnapMirror.RelationshipType;
                    }
                    else
                    {
                        // An empty or missing type is shown as DP, and so is no selection at all.
                        // The getter therefore never returns null or an empty string.
                        return "DP";
                    }
                }
                else
                {
                    return "DP";
                }
            }

            set
            {
                // The setter assumes the selection has a source and a destination. Like the
                // getter, it guards against no selection, and then does nothing.
                if (SelectedSnapMirror == null)
                {
                    return;
                }
                SelectedSnapMirror.RelationshipType = value;
                // Both controllers get a notice so that their relationship lists pick up the new
                // type.
                ((IHaveOnPropertyChangedMethod)SelectedSnapMirror.Source.Controller).OnPropertyChanged("SnapshotReplicationRelationships");
                ((IHaveOnPropertyChangedMethod)SelectedSnapMirror.Destination.Controller).OnPropertyChanged("SnapshotReplicationRelationships");
                if (selectedSnapMirror.Source.Controller.StorageSystem.IsCMode)
                {
                    // Licence notices are raised only on the side that runs on a clustered system.
                    // The type can change which licences that cluster needs.
                    ((IHaveOnPropertyChangedMethod)SelectedSnapMirror.Source.Controller.StorageSystem.Cluster).OnPropertyChanged("Licenses");
                }
                if (selectedSnapMirror.Destination.Controller.StorageSystem.IsCMode)
                {
                    ((IHaveOnPropertyChangedMethod)SelectedSnapMirror.Destination.Controller.StorageSystem.Cluster).OnPropertyChanged("Licenses");
                }
            }
        }
        #endregion Autoproperties

        /// <summary>
        /// Initializes a new instance of the<see cref="SnapMirrorViewModel"/>
        /// class using the given <see cref="SnapMirror"/>
        /// </summary>
        /// <param name="snapMirror"><see cref="SnapMirror"/> value
        /// with which to initialize the new instance</param>
        public SnapMirrorViewModel(SnapMirror snapMirror)
            : this(snapMirror, null) { }
        /// <summary>
        /// Initializes a new instance of the<see cref="SnapMirrorViewModel"/>
        /// class using the given <see cref="ScenarioModel"/>
        /// </summary>
        /// <param name="model"><see cref="ScenarioModel"/> value
        /// with which to initialize the new instance</param>
        public SnapMirrorViewModel(ScenarioModel model)
            : this(model, null) { }

        /// <summary>
        /// Initializes a new instance of the
        /// class using the given <see cref="SnapMirror"/>
        /// and <see cref="IControlOverallNavigation"/>
        /// </summary>
        /// <param name="snapMirror"><see cref="SnapMirror"/> value with
        /// which to initialize the containing Model property</param>
        /// <param name="nav"><see cref="IControlOverallNavigation"/> value with
        /// which to initialize the mainViewModel property</param>
        public SnapMirrorViewModel(SnapMirror snapMirror, IControlOverallNavigation nav)
            : this((ScenarioModel)snapMirror.Model, nav) { }

        /// <summary>
        /// Initializes a new instance of the
        /// class using the given <see cref="ScenarioModel"/>
        /// and <see cref="IControlOverallNavigation"/>
        /// </summary>
        /// <param name="model"><see cref="ScenarioModel"/> value with
        /// which to initialize the containing Model property</param>
        /// <param name="nav"><see cref="IControlOverallNavigation"/> value with
        /// which to initialize the mainViewModel property</param>
        public SnapMirrorViewModel(ScenarioModel model, IControlOverallNavigation nav)
        {
            ObjectTitle = "SnapMirror Details";
            mainViewModel = nav;
            this.model = model;
            this.DataProtectionRelationshipViewModel =
                new DataProtectionRelationshipViewModel(this.model,
                StorageDesignStudio.ViewModelSupport.Enums.DataProtectionType.SnapMirror);
            // Weak listeners let the model's collections hold this view model without keeping it
            // alive. Only controllers and VServer volumes that exist at this moment are watched,
            // so ones added later raise no refresh.
            model.StorageSystems.ToList().ForEach(
                s => s.Controllers.ToList().ForEach(
                    c => CollectionChangedEventManager.AddListener(c.SnapshotReplicationRelationships, this)));
            model.OfType<VServer>().ToList().ForEach(
               s => s.Volumes.ToList().ForEach(
                   v => CollectionChangedEventManager.AddListener(v.SnapshotReplicationRelationships, this)));
            // Changes to a relationship's CronJob property are also routed to ReceiveWeakEvent,
            // which refreshes both lists.
            model.OfType<SnapMirror>().ToList().ForEach(
                s => PropertyChangedEventManager.AddListener(
                    s, this, "CronJob"));
            // The lists are copied from the fixed arrays, so editing them cannot change the
            // arrays.
            Retries = new List<string>(retries);
            Types = new List<string>(types);
            AttachCommand();
        }

        /// <summary>
        /// Initialize commands require in the view model.
        /// </summary>
        private void AttachCommand()
        {
            GridRowDoubleClickCommand = new ComposableCommand(DoubleClickRow);
            DeleteCommand = new ComposableCommand(Delete);
            OpenCronJobsCommand = new ComposableCommand(OpenCronJobs);
        }

        /// <summary>
        /// Delete action call on delete command.
        /// </summary>
        private void Delete()
        {
            if (selectedSnapMirror != null &&
                selectedSnapMirror.Source != null &&
                selectedSnapMirror.Destination != null)
            {
                // The deletion is grouped so that a single undo restores the relationship. Nothing
                // is done when there is no selection or when either end is missing.
                model.UndoProvider.BeginUndoGroup("Deleted SnapMirror relationship.");
                SelectedSnapMirror.Delete();
                model.UndoProvider.EndUndoGroup();
            }
        }

        /// <summary>
        /// Enable IsTextEnabled when double click.
        /// </summary>
        private void DoubleClickRow()
        {
            IsTextEnabled = true;
        }

        /// <summary>
        /// receives the update event to update the property .
        /// </summary>
        /// <param name="managerType">The one of the type specified.</param>
        /// <param name="sender">The one of the type specified.</param>
        /// <param name="e">The one of the type specified.</param>
        /// <returns>bool flag..</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Every event, from any manager, refreshes both lists in full. Returning true tells
            // the weak event manager that the event was handled.
            OnPropertyChanged("SnapMirrors");
            OnPropertyChanged("ClusteredSnapMirrors");

            return true;
        }

        /// <summary>
        /// Checks whether the supplied context refers to this view model or not.
        /// </summary>
        /// <param name="context">The contextual object to check.</param>
        /// <returns>Always returns false.</returns>
        public override bool CheckAppropriateUIContext(object context)
        {
            // This view model never claims a context as its own.
            return false;
        }

        /// <summary>
        /// Opens frame using the provided
        /// contextual information to determine how to open.
        /// </summary>
        /// <param name="context">An object of a type that is appropriate
        /// for this view model, most likely IControlOverallNavigation.</param>
        public override void OpenAppropriateUIContext(object context)
        {
            // If the context is not an IControlOverallNavigation, the cast gives null and the next
            // line throws.
            mainViewModel = context as IControlOverallNavigation;
            // The storage system breadcrumb is added first only when it is missing, so navigating
            // again does not add a second one.
            if (EditorViewModelTempBase.FindBreadCrumb("Storage System", mainViewModel) == null)
            {
                mainViewModel.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
            }
            DataProtectionNavigationViewModel navigationViewModel = NavigateTo(mainViewModel);
            navigationViewModel.NavigateToSnapMirror();
        }

        /// <summary>
        /// Get the cluster from the selected snapmirror source.
        /// </summary>
        /// <returns>Returns Cluster corresponds to the selected
        /// snapmirror source cluster.</returns>
        private Cluster GetCluster()
        {
            if (SelectedSnapMirror != null &&
                SelectedSnapMirror.Source is Volume &&
                (SelectedSnapMirror.Source as Volume).VServer != null)
            {
                return (SelectedSnapMirror.Source as Volume).VServer.Cluster;
            }
            // This fallback is reached only when the CronJobs guard also fails, and in that case
            // CronJobs is empty. The result is therefore always null here.
            return CronJobs.Select(c => c.Cluster).FirstOrDefault();
        }

        /// <summary>
        /// Open cron jobs.
        /// </summary>
        public void OpenCronJobs()
        {
            OpenCronJobs(GetCluster());
        }
    }
}

/*
 * Presents the storage system's first and second controllers' aggregates as two lists of wrapper
 * view models, along with capacity totals, labels and visibility flags, for a WPF view. Commands
 * open an add dialog through the mediator, or delete one selected aggregate or all of a
 * controller's aggregates after a Yes/No prompt, then re-announce the lists and space figures. The
 * constructor subscribes weakly to the controller collection, each controller's aggregate
 * collection and each aggregate's property changes. Every such event lands in ReceiveWeakEvent,
 * which re-subscribes and starts a timer whose callback is UpdateAggregateViews.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using PostSharp;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport.Timers;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.Model;
using GaldaLor.Synergy.StorageWorkBench.Util;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class AggregateViewModel : DependencyObject, IWeakEventListener
    {
        #region ActionTimer

        /// <summary>
        /// Built with UpdateAggregateViews as its action and started from ReceiveWeakEvent, so
        /// model changes reach the view through this timer rather than directly.
        /// </summary>
        private ActionTimer delayAggregateRefreshTimer;

        #endregion

        #region Fields

        /// <summary>
        /// Reused instances: the PrimaryAggregates and PartnerAggregates getters clear and refill
        /// these, so bindings keep the same collection objects.
        /// </summary>
        private ObservableCollection<AggregateConfigurationViewModel> primaryAggregates;
        private ObservableCollection<AggregateConfigurationViewModel> partnerAggregates;

        #endregion

        #region Commands

        [AutoNotifyProperty()]
        public ComposableCommand AddPrimaryAggregateCommand { get; private set; }

        [AutoNotifyProperty()]
        public ComposableCommand AddPartnerAggregateCommand { get; private set; }

        [AutoNotifyProperty()]
        public ComposableCommand CancelAddAggregateCommand { get; set; }


        #endregion

        [AutoNotifyProperty()]
        public StorageSystem StorageSystem { get; set; }

        [AutoNotifyProperty()]
        public ComposableCommand RemovePrimaryAggregateCommand { get; private set; }

        [AutoNotifyProperty()]
        public ComposableCommand RemovePartnerAggregateCommand { get; private set; }

        [AutoNotifyProperty()]
        public ComposableCommand RemoveAllPrimaryAggregatesCommand { get; private set; }

        [AutoNotifyProperty()]
        public ComposableCommand RemoveAllPartnerAggregatesCommand { get; private set; }

        [AutoNotifyProperty()]
        public StorageWorkbenchSettings AggregateAutoSetting { get; private set; }

        #region Properties

        public Controller PrimaryController
        {
            get
            {
                // The first controller in the system's list, or null when the list is empty.
                return (StorageSystem.Controllers.Count > 0) ?
                    StorageSystem.Controllers.First() : null;
            }
        }

        public Controller PartnerController
        {
            get
            {
                // The second controller, only when the system reports two controllers;
                // ElementAtOrDefault gives null if the list is shorter.
                return StorageSystem.HasTwoControllers ?
                    StorageSystem.Controllers.ElementAtOrDefault(1) : null;
            }
        }

        #endregion

        #region Constructor

        public AggregateViewModel(StorageSystem system, StorageWorkbenchSettings setting)
        {
            // StorageSystem is set first because the command setup, subscriptions and refresh
            // below all read it.
            StorageSystem = system;
            AttachCommands();
            AggregateAutoSetting = setting;
            // The backing collections must exist before UpdateAggregateViews runs, since the list
            // getters clear and refill them.
            primaryAggregates = new ObservableCollection<AggregateConfigurationViewModel>();
            partnerAggregates = new ObservableCollection<AggregateConfigurationViewModel>();

            // Weak subscriptions leave this view model collectable even though the model outlives
            // it; every event goes to ReceiveWeakEvent.
            CollectionChangedEventManager.AddListener(StorageSystem.Controllers, this);
            foreach (var controller in StorageSystem.Controllers)
            {
                CollectionChangedEventManager.AddListener(controller.Aggregates, this);
                foreach (var aggregate in controller.Aggregates)
                {
                    // An empty property name subscribes to changes of every property on the
                    // aggregate.
                    PropertyChangedEventManager.AddListener(aggregate, this, string.Empty);
                }
            }

            UpdateAggregateViews();

            this.delayAggregateRefreshTimer = new ActionTimer(5, UpdateAggregateViews);
        }

        #endregion

        #region AggregateFunctionality

        public string ObjectType
        {
            get
            {
                // Decides the noun used in the delete prompt: "Volume Group" for E-Series systems,
                // "Aggregate" otherwise.
                return ExtendsStorageSystem.IsESeries(StorageSystem) ? "Volume Group" : "Aggregate";
            }
        }

        /// <summary>
        /// Raising change notices for the two list properties makes bindings read their getters
        /// again, which rebuilds the wrapper lists from the controllers; the space figures are then
        /// re-announced.
        /// </summary>
        public void UpdateAggregateViews()
        {
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(PrimaryAggregates));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(PartnerAggregates));
            ResetUsableSpace();
        }

        private void HandlePlatformUpdate(StorageSystem storageSystem)
        {
            // Only the system this view model shows triggers a refresh of the partner column's
            // visibility.
            if (storageSystem.Equals(StorageSystem))
            {
                Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(IsPartnerVisible));
            }
        }

        private void AttachCommands()
        {
            this.AddPrimaryAggregateCommand = new ComposableCommand(AddPrimaryAggregate);
            this.AddPartnerAggregateCommand = new ComposableCommand(AddPartnerAggregate);
            this.RemovePrimaryAggregateCommand = new ComposableCommand(RemovePrimaryAggregate);
            this.RemovePartnerAggregateCommand = new ComposableCommand(RemovePartnerAggregate);
            this.RemoveAllPrimaryAggregatesCommand = new ComposableCommand(RemoveAllPrimaryAggregates);
            this.RemoveAllPartnerAggregatesCommand = new ComposableCommand(RemoveAllPartnerAggregates);
        }

        private void AddPrimaryAggregate()
        {
            ShowAddAggregateDialog(PrimaryController);
        }

        private void ShowAddAggregateDialog(Controller controller)
        {
            // The editor type depends on the system family; both receive the target controller and
            // null, and the dialog itself is opened by whichever colleague handles
            // ShowAggregateEditorDialog.
            if (ExtendsStorageSystem.IsESeries(StorageSystem))
            {
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowAggregateEditorDialog, new VolumeGroupEditorViewModel(controller, null));
            }
            else
            {
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowAggregateEditorDialog, new AddAggregateViewModel(controller, null));
            }
        }

        private void AddPartnerAggregate()
        {
            ShowAddAggregateDialog(PartnerController);
        }

        /// <summary>
        /// Called once an add dialog is accepted, so the new aggregate shows up in the lists and
        /// totals.
        /// </summary>
        public void AcceptAddAggregate()
        {
            UpdateAggregateViews();
        }

        private void RemovePrimaryAggregate()
        {
            // Only the first selected wrapper is used. It is captured before DeleteConfirmation,
            // because that method reads PrimaryAggregates, and the getter clears and rebuilds the
            // list.
            var aggregateToBeRemoved = primaryAggregates.Where(s => s.IsSelected).FirstOrDefault();
            if (aggregateToBeRemoved != null)
            {
                // If the user declines, the method returns at once and no refresh takes place.
                if (!this.DeleteConfirmation(false))
                {
                    return;
                }

                DeleteAggregate(aggregateToBeRemoved.Aggregate);
            }

            // Also runs when nothing is selected, which just rebuilds the lists.
            UpdateAggregateViews();
        }

        private void RemovePartnerAggregate()
        {
            // Mirrors RemovePrimaryAggregate for the second controller's list.
            var aggregateToBeRemoved = partnerAggregates.Where(s => s.IsSelected).FirstOrDefault();
            if (aggregateToBeRemoved != null)
            {
                if (!this.DeleteConfirmation(false))
                {
                    return;
                }

                DeleteAggregate(aggregateToBeRemoved.Aggregate);
            }

            UpdateAggregateViews();
        }

        private void RemoveAllPrimaryAggregates()
        {
            // Passing true adds "(s)" to the prompt text.
            if (!this.DeleteConfirmation(true))
            {
                return;
            }

            // Deletion goes through the model collection; the rebuild that follows drops the
            // wrappers that are gone.
            PrimaryController.Aggregates.DeleteAll();

            UpdateAggregateViews();
        }

        private void RemoveAllPartnerAggregates()
        {
            if (!this.DeleteConfirmation(true))
            {
                return;
            }

            PartnerController.Aggregates.DeleteAll();

            UpdateAggregateViews();
        }

        private bool DeleteConfirmation(bool isAllAggregates)
        {
            // The prompt appears only if either list has entries, no matter which controller is
            // the target; with both lists empty the result is false and nothing is deleted.
            if ((this.PrimaryAggregates.Count > 0) || (this.PartnerAggregates.Count > 0))
            {
                var result = MessageBox.Show("Are your sure you want to delete the " + ObjectType + " " + (isAllAggregates ? "(s)" : string.Empty) + "?", "Delete", MessageBoxButton.YesNo);
                if (result == MessageBoxResult.Yes)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        public ObservableCollection<AggregateConfigurationViewModel> PrimaryAggregates
        {
            get
            {
                // Each read discards the previous wrappers, including their IsSelected state, and
                // creates new ones for every aggregate on the first controller.
                primaryAggregates.Clear();
                if ((PrimaryController != null) && (PrimaryController.Aggregates != null))
                {
                    // Each wrapper receives the shared workbench settings together with its
                    // aggregate.
                    PrimaryController.Aggregates.ToList().ForEach(aggr => primaryAggregates.Add(new AggregateConfigurationViewModel(aggr, this.AggregateAutoSetting)));
                }

                return primaryAggregates;
            }
        }

        public ObservableCollection<AggregateConfigurationViewModel> PartnerAggregates
        {
            get
            {                                
                // Same rebuild as PrimaryAggregates, but for the second controller; the list stays
                // empty on a single-controller system.
                partnerAggregates.Clear();
                if ((PartnerController != null) && (PartnerController.Aggregates != null))
                {
                    PartnerController.Aggregates.ToList().ForEach(aggr => partnerAggregates.Add(new AggregateConfigurationViewModel(aggr, this.AggregateAutoSetting)));
                }

                return partnerAggregates;
            }
        }

        public void DeleteAggregate(Aggregate aggr)
        {
            // Deletes through the model, then rebuilds so the removed aggregate disappears from
            // both lists and the totals.
            aggr.Delete();
            UpdateAggregateViews();
        }

        #region Labels

        public string PrimaryControllerName
        {
            get
            {
                // Gives an empty label instead of failing when there is no controller.
                if (PrimaryController == null)
                {
                    return string.Empty;
                }

                return PrimaryController.Name;
            }
        }

        public string PartnerControllerName
        {
            get
            {
                if (PartnerController == null)
                {
                    return string.Empty;
                }

                return PartnerController.Name;
            }
        }

        #endregion

        #region Space

        public TiB PrimaryUsableSpace
        {
            get
            {
                // The capacity sum is computed by the controller from its current aggregates and
                // converted to TiB.
                return (TiB)PrimaryController.SumUsableCapacityFromExistingAggregates();
            }
        }

        public TiB PrimaryDedicatedRootAggrSpace
        {
            get
            {
                // Only the first aggregate flagged as dedicated root counts. With no controller or
                // no such aggregate, the value is 0 GiB converted to TiB.
                var dedicatedRootAggregate = (PrimaryController != null) ? PrimaryController.Aggregates.Where(a => a.IsDedicatedRoot).FirstOrDefault() : null;
                return (TiB)((dedicatedRootAggregate != null) ? dedicatedRootAggregate.SumYieldFromDataDrives() : (GiB)0M);
            }
        }

        public TiB PartnerDedicatedRootAggrSpace
        {
            get
            {
                if(PartnerController == null)
                {
                    return (TiB)(GiB)0M;
                }

                // Same lookup as the primary figure, applied to the second controller.
                var dedicatedRootAggregate = PartnerController.Aggregates.Where(a => a.IsDedicatedRoot).FirstOrDefault();
                return (TiB)((dedicatedRootAggregate != null) ? dedicatedRootAggregate.SumYieldFromDataDrives() : (GiB)0M);
            }
        }

        public TiB PartnerUsableSpace
        {
            get
            {
                // On a single-controller system PartnerController is null and this yields zero.
                if (PartnerController == null)
                {
                    return (TiB)(GiB)0M;
                }

                return (TiB)PartnerController.SumUsableCapacityFromExistingAggregates();
            }
        }

        public Visibility ShowRootAggregate
        {
            get
            {
                // Hidden, not Collapsed, when the first controller has no root space, for example
                // 0 TiB, so the layout space is kept; the partner's root space does not affect
                // this flag.
                return ((decimal)PrimaryDedicatedRootAggrSpace > 0.0M) ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public TiB TotalDedicatedRootAggrSpace
        {
            get
            {
                // Adds the two per-controller root figures, each of which is zero when its
                // controller or root aggregate is absent.
                return (PrimaryDedicatedRootAggrSpace + PartnerDedicatedRootAggrSpace);
            }
        }

        public TiB TotalUsableSpace
        {
            get
            {
                // Sums over every controller in the system rather than just the first two, then
                // converts the total to TiB.
                return (TiB)this.StorageSystem.Controllers.Select(controller => controller.SumUsableCapacityFromExistingAggregates()).Sum();
            }
        }

        #endregion

        #region Visibility

        public Visibility IsPartnerVisible
        {
            get
            {
                return PartnerController != null ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public Visibility CanAddAggregate
        {
            get
            {
                // Add controls are shown only while the system's auto-aggregate-build setting is
                // off.
                return !GetSystemAutoAggregateBuildSetting() ? Visibility.Visible : Visibility.Hidden;
            }
        }

        #endregion

        #region Notifications

        private void ResetUsableSpace()
        {
            // These derived values have no setters, so each one has to be announced by name
            // whenever the aggregates change.
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(PrimaryUsableSpace));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(PartnerUsableSpace));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(PrimaryDedicatedRootAggrSpace));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(PartnerDedicatedRootAggrSpace));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(TotalUsableSpace));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(TotalDedicatedRootAggrSpace));
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(ShowRootAggregate));
        }

        /// <summary>
        /// Operates on the existing wrapper collections without going through the getters, so the
        /// lists are not rebuilt and each wrapper's EditDeleteVisible is re-evaluated in place.
        /// </summary>
        public void ResetCanAddAggregate()
        {
            Post.Cast<AggregateViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged(nameof(CanAddAggregate));
            foreach (var item in primaryAggregates)
            {
                Post.Cast<AggregateConfigurationViewModel, IHaveOnPropertyChangedMethod>(item).OnPropertyChanged(nameof(AggregateConfigurationViewModel.EditDeleteVisible));
            }

            foreach (var item in partnerAggregates)
            {
                Post.Cast<AggregateConfigurationViewModel, IHaveOnPropertyChangedMethod>(item).OnPropertyChanged(nameof(AggregateConfigurationViewModel.EditDeleteVisible));
            }
        }

        #endregion

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // A change to the controller list can bring new aggregate collections. Each one is
            // removed and then added again so that none ends up with two subscriptions.
            if (ReferenceEquals(sender, StorageSystem.Controllers))
            {
                foreach (var controller in StorageSystem.Controllers)
                {
                    CollectionChangedEventManager.RemoveListener(controller.Aggregates, this);
                    CollectionChangedEventManager.AddListener(controller.Aggregates, this);
                }

                HandlePlatformUpdate(this.StorageSystem);
            }
            else
            {
                // Any other sender is an aggregate collection or a single aggregate. Resubscribing
                // every aggregate picks up newly added ones without doubling the existing ones.
                foreach (var aggregate in StorageSystem.Controllers.SelectMany(c => c.Aggregates))
                {
                    PropertyChangedEventManager.RemoveListener(aggregate, this, string.Empty);
                    PropertyChangedEventManager.AddListener(aggregate, this, string.Empty);
                }
            }

            // The refresh happens only through the timer; this handler never rebuilds the lists
            // itself.
            delayAggregateRefreshTimer.Start();

            // Returning true tells the weak event manager that the event was handled.
            return true;
        }
        #region helper methods

        private bool GetSystemAutoAggregateBuildSetting()
        {
            // Reads the per-system auto-build flag from the workbench settings for the system
            // shown here.
            return AggregateAutoSetting.GetSystemAutoAggrBuildSetting(StorageSystem)
                .AutoAggregateBuild;
        }

        #endregion
    }
}

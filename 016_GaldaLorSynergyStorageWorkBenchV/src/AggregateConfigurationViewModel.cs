/*
 * Wraps one Aggregate for display as a row of a WPF view, exposing display strings, visibility and
 * edit/delete commands derived from it. The constructor registers this object as a weak listener
 * for every property change on the aggregate. Each change starts delayAggregateRefreshTimer, whose
 * action ResetValues raises change notifications for the derived display properties. Edit opens an
 * editor chosen by aggregate type through the Mediator, and delete asks the user before calling
 * Aggregate.Delete.
 */
using System;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageWorkBench.Util;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport.Timers;
using GaldaLor.Synergy.StorageWorkBench.Model;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class AggregateConfigurationViewModel : IWeakEventListener
    {
        /// <summary>
        /// Its action is ResetValues, so display refreshes run through this timer rather than
        /// directly inside each change event.
        /// </summary>
        private ActionTimer delayAggregateRefreshTimer; 
        /// <summary>
        /// Read per storage system to decide whether edit and delete are hidden.
        /// </summary>
        private StorageWorkbenchSettings aggregateAutoSetting;

        public Aggregate Aggregate { get; set; }

        public AggregateConfigurationViewModel(Aggregate aggregate, StorageWorkbenchSettings setting)
        {
            Aggregate = aggregate;
            aggregateAutoSetting = setting;
            AttachCommands();
            IsSelected = false;
            // An empty property name subscribes to changes of every property, and the weak manager
            // keeps the aggregate from holding this view model alive.
            PropertyChangedEventManager.AddListener(Aggregate, this, String.Empty);
            delayAggregateRefreshTimer = new ActionTimer(5, () => ResetValues());
        }

        public ComposableCommand DeleteCommand { get; private set; }

        public ComposableCommand EditCommand { get; private set; }

        /// <summary>
        /// Every type other than VolumeGroup counts as ONTAP.
        /// </summary>
        public bool IsOntapAggregate { get { return Aggregate.AggrType != AggregateType.VolumeGroup ? true : false ; } }

        private void AttachCommands()
        {
            this.DeleteCommand = new ComposableCommand(DeleteButtonPressed);
            this.EditCommand = new ComposableCommand(EditButtonPressed);
        }

        public void DeleteButtonPressed()
        {
            // Volume groups are named "volume group" in the prompt, and every other type is named
            // "aggregate".
            string message = String.Format("Are your sure you want to delete the {0}?", 
                Aggregate.AggrType == AggregateType.VolumeGroup ? "volume group" : "aggregate");

            // Only a No answer cancels, and any other result goes on to Delete.
            if (MessageBox.Show(message, "Delete", MessageBoxButton.YesNo) == MessageBoxResult.No)
                return;

            Aggregate.Delete();
        }

        public void EditButtonPressed()
        {
            // Both editors are sent with the same message, so one dialog listener receives either
            // view model depending on the aggregate type.
            if (Aggregate.AggrType == AggregateType.VolumeGroup)
            {
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowAggregateEditorDialog,
                    new VolumeGroupEditorViewModel(Aggregate.Controller, Aggregate));
            }
            else
            {
                Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowAggregateEditorDialog,
                    new AddAggregateViewModel(Aggregate.Controller, Aggregate));
            }
        }

        public string AggregateName
        {
            get
            {
                return Aggregate.Name;
            }
        }

        public string SyncMirrored
        {
            get
            {
                return Aggregate.IsSyncMirrored ? "SyncMirrored" : string.Empty;
            }
        }

        public decimal AggregateUsableSize
        {
            get
            {
                // The drive summary is only computed when drives exist, so an empty aggregate
                // shows 0.
                if (Aggregate.Drives.Count > 0)
                {
                    return (decimal)Aggregate.SummarizeDriveCountsAndCapacities().UsableSize;
                }
                return 0;
            }
        }

        public string SnapReserve
        {
            get
            {
                // A fraction is shown as a percentage number without a sign: 0.05 becomes 5.
                return ((decimal)Aggregate.SnapReserve * 100).ToString();
            }
        }

        public Visibility EditDeleteVisible
        {
            get
            {
                // Only the first drive is checked for LUN, so a single LUN drive at the front
                // marks the aggregate as imported.
                bool isImported = Aggregate.IsImported || 
                    (Aggregate.Drives.Any() && Aggregate.Drives.First().DriveClass == DriveType.LUN);

                if (isImported)
                    return Visibility.Hidden;

                // Non-imported aggregates are hidden only when automatic aggregate build is on for
                // their storage system.
                return GetSystemAutoAggregateBuildSetting() ? Visibility.Hidden : Visibility.Visible;
            }
        }

        public string DiskConfiguration
        {
            get
            {
                // Drives are grouped by CapacitySummary and the largest group comes first. Three
                // drives of summary X and one of Y give "3*X, 1*Y". The orderby is stable, so
                // groups with equal counts keep their first-seen order.
                var usedDriveTypes = (from d in Aggregate.Drives
                                      group d by d.CapacitySummary into @group
                                      orderby (@group.Count()) descending
                                      select String.Format("{0}*{1}", @group.Count(), @group.Key.ToString() ?? "unknown"));
                return String.Join(", ", usedDriveTypes);
            }
        }

        /// <summary>
        /// Refreshes the five bindings that read Aggregate values, and no others.
        /// </summary>
        private void ResetValues()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AggregateName");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SyncMirrored");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SnapReserve");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AggregateUsableSize");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("DiskConfiguration");
        }

        public bool IsSelected { get; set; }
        
        public String RootAggregateStr
        {
            get { return Aggregate.IsDedicatedRoot ? "Dedicated Root" : string.Empty; }
        }

        #region Property: IsEnabledIfNotHybridAggregate
        public bool IsEnabledIfNotHybridAggregate
        {
            get
            {
                if (Aggregate.IsHybrid)
                    return false;
                return true;
            }
        }
        #endregion
        
        public string ToolTipTextToDisplay
        {
            get
            {
                if (Aggregate.IsHybrid)
                    return "Hybrid aggregate is not supported to edit in SWB.";
                else
                    return "Edit Details";
            }
        }

        #region IWeakEventListener Members

        /// <summary>
        /// Every property change on the aggregate restarts the same timer. Returning true reports
        /// the event as handled, as the weak event manager expects.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            delayAggregateRefreshTimer.Start();
            return true;
        }
        
        #endregion

        private bool GetSystemAutoAggregateBuildSetting()
        {
            // A missing controller counts as auto build off, so edit and delete stay visible.
            return Aggregate.Controller != null && aggregateAutoSetting.GetSystemAutoAggrBuildSetting(Aggregate.Controller.StorageSystem).AutoAggregateBuild;
        }
    }
}

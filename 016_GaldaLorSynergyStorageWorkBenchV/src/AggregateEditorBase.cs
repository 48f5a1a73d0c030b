/*
 * View-model base class for a dialog that adds a new storage aggregate or edits an existing one.
 * The constructor fills the disk-model list and picks a starting drive summary, snapshot reserve
 * and aggregate limiter. Validation of the aggregate name runs through IDataErrorInfo. When the
 * accept command runs, the name and drive choice are checked and any drive shortfall is offered
 * through the add-drive dialog. Only then is the work handed to the add path or the update path,
 * which rely on derived classes for the default name, the drive count, the aggregate build and the
 * rebuild decision.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageWorkBench.Util;
using System.ComponentModel;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;



namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public abstract partial class AggregateEditorBase : DependencyObject, IDataErrorInfo
    {

        protected enum ActionMode
        {
            [System.ComponentModel.Description("Add")] Add,
            [System.ComponentModel.Description("Update")] Update
        }

        # region Constructor

        /// <summary>
        /// A null aggregate means Add mode. Otherwise the dialog edits the given aggregate in
        /// Update mode.
        /// </summary>
        public AggregateEditorBase(Controller controller, Aggregate aggregate)
        {
            AcceptAddAggregateCommand = new AcceptAddAggregateInternalCommand(this);
            this.System = controller.StorageSystem;
            this.builder = new AggregateBuilder(controller.StorageSystem);
            this.controller = controller;
            this.Warning = string.Empty;
            // Setting either flag rebuilds DiskModelSelections. Add mode below reads that list to
            // choose its first drive, so this block must run first.
            if (System.AllDrives.Count() > 0)
            {
                OnlyAttachedDisks = true;
                IsDisksAttached = Visibility.Visible;
            }
            else
            {
                IsDisksAttached = Visibility.Hidden;
                AllDisks = true;
            }
            if (aggregate != null)
            {
                this.actionMode = ActionMode.Update;
                Aggregate = aggregate;
                // An aggregate with no drives keeps selectedDrive null, so no limiter is created
                // further down.
                if (Aggregate.Drives.Count() > 0) selectedDrive = Aggregate.IntendedDriveCapacityInfo;
                // SnapReserve is a fraction and is shown as a whole percent, truncated. For
                // example, 0.057 becomes 5.
                SnapReservePercent = (int)(Aggregate.SnapReserve * 100);
                AggregateName = aggregate.Name;
            }
            else
            {
                if (System.IsMirrored())
                {
                    // A new editor's SnapReservePercent is still 0 here, so a mirrored system
                    // always starts at 5 percent.
                    if (SnapReservePercent < 5)
                    {
                        SnapReservePercent = 5;
                    }
                }
                else
                {
                    var snapShotPolicy = System.GetSystemSpecificPolicy<SnapShotPolicy>();
                    SnapReservePercent = (int)(snapShotPolicy.DefaultSnapReserve * 100);
                }
                

                Aggregate = new Aggregate();

                selectedDrive = DiskModelSelections.FirstOrDefault();
                this.actionMode = ActionMode.Add;
            }

            if (selectedDrive != null)
            {
                // The constructor parameter is passed, not the Aggregate property, so Add mode
                // (null) takes the limiter's default branch.
                InitializeAggregateLimiter(aggregate, selectedDrive);
            }

            MaxSizeAggregate = new ComposableCommand(MaxSizeAggregatePressed);
        }

        
 
        #endregion Constructor

        #region Properties

        protected string name = string.Empty;

        /// <summary>
        /// An empty name falls back to the derived class's default name. Setting the name to an
        /// empty string therefore shows the default again.
        /// </summary>
        public string AggregateName
        {
            get
            {
                if (name == string.Empty)
                {
                    return GetDefaultAggregateName();
                }
                return name; 
            }
            set
            {
                name = value;
            }
        }

        public Aggregate Aggregate { get; protected set; }

        public StorageSystem System { get; private set; }

        public ICommand AcceptAddAggregateCommand { get; set; }

        public Visibility IsDisksAttached { get; set; }

        public ObservableCollection<DriveSummary> DiskModelSelections
        {
            get;
            private set;
        }

        public string Header { get; protected set; }

        /// <summary>
        /// The base accessors throw NotSupportedException. The drive-shortfall count and
        /// BuildAggregatePlan read this value, so a derived class must override it.
        /// </summary>
        public virtual int SelectedDriveCount
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        private bool mirrored = false;

        public virtual bool Mirrored
        {
            get
            {
                return mirrored;
            }
            set
            {
                mirrored = value;
            }
        }

        public ComposableCommand MaxSizeAggregate { get; private set; }




        [AlsoNotifyForDerivedProperties("AggregateSummary")]
        public int SnapReservePercent { get; set; }

        [AlsoNotifyForDerivedProperties("AggregateSummary")]
        public int? DDPRaidSpares { get; set; }

        public AggregateLimitFinder AggregateLimiter
        {
            get
            {
                return aggregateLimiter;
            }
            // Every assignment also subscribes HandleLimiterChanges to the new limiter's
            // PropertyChanged, so derived classes hear limiter edits.
            protected set
            {
                aggregateLimiter = value;
                aggregateLimiter.PropertyChanged += HandleLimiterChanges;
            }
        }

        public string Mode
        {
            // Returns the enum member name ("Add" or "Update"), not its Description attribute.
            get { return Enum.GetName(typeof(ActionMode), actionMode); }
        }

        /// <summary>
        /// A name passes only if it starts with a letter and then holds only letters, digits,
        /// whitespace, hyphens and underscores, in any case. For example, "aggr_1" passes, while
        /// "1aggr" and "ag#1" return "Error".
        /// </summary>
        public string Error { get
        {
            if (AggregateName == null)
                return "Error";
            if (Regex.IsMatch(AggregateName, @"^[a-z].*", RegexOptions.IgnoreCase) && Regex.IsMatch(AggregateName, @"^([a-z0-9\s\-_]*)$", RegexOptions.IgnoreCase))
            {
                return null;
            }
            else
            {
                return "Error";
            }
                
        }
        }

        /// <summary>
        /// Only "AggregateName" is checked. Any other property name returns an empty string, which
        /// means no error.
        /// </summary>
        public string this[string propertyName]
        {
            get
            {
                string error = string.Empty;
                switch (propertyName)
                {
                    case "AggregateName":
                        if (string.IsNullOrEmpty(AggregateName))
                            error = "Aggregate Name is required";
                        else if (!Regex.IsMatch(AggregateName, @"^[a-z].*", RegexOptions.IgnoreCase))
                            error = "Aggregate Name should start with alphabet";
                        // The special-character message is only given when the name starts with a
                        // letter, so a bad first character reports that instead.
                        else if (!Regex.IsMatch(AggregateName, @"^([a-z0-9\s\-_]*)$", RegexOptions.IgnoreCase) && Regex.IsMatch(AggregateName, @"^[a-z]", RegexOptions.IgnoreCase))
                        {
                            error = "Special characters not allowed.";
                        }
                        break;
                }
                return error;
            }
        }

        protected AggregateLimitFinder aggregateLimiter;
        private string warning;

        [AlsoNotifyForDerivedProperties("ShowWarning")]
        public string Warning
        {
            get
            {
                return warning;
            }
            set
            {
                warning = value;
            }
        }



        public Visibility ShowWarning
        {
            get
            {
                // Visible only when Warning is non-empty. The constructor sets it to an empty
                // string.
                return Warning.Length > 0 ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool IsAddButtonEnabled
        {
            get
            {
                // The button is enabled exactly when Error reports no problem, so it follows the
                // same name rule.
                if (!string.IsNullOrEmpty(Error))
                    return false;
                else
                    return true;
            }
        }

        private void ValidateAggregateName()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Error");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsAddButtonEnabled");
        }

        private bool onlyAttachedDisks = false;
        private bool allDisks = false;

        public bool OnlyAttachedDisks
        {
            get
            {
                return onlyAttachedDisks;
            }
            set
            {
                onlyAttachedDisks = value;
                // Both setters rebuild the list from AllDisks, so the disk list depends only on
                // the AllDisks flag.
                DiskModelSelections = GetAllDisks(AllDisks);
            }
        }
        public bool AllDisks
        {
            get
            {
                return allDisks;
            }
            set
            {
                allDisks = value;
                DiskModelSelections = GetAllDisks(AllDisks);
            }
        }

        #endregion Properties

        #region Behavior

        // Returns false if add should be aborted.
        private bool ValidateInput()
        {
            
            // The duplicate-name check runs before the drive check, so a clashing name is reported
            // first.
            if (CheckAggregateNameExist(AggregateName))
            {
                MessageBox.Show("The name you have entered for the aggregate already exists. Please choose a unique name for the aggregate. ", "Aggregate Name Already Exists");
                return false;
            }

            if (selectedDrive == null)
            {
                MessageBox.Show("Please select disk model");
                return false;
            }
            return true;
        }

        /// <summary>
        /// When isAllDisks is false, it lists the distinct drive models already in the system; when
        /// true, it lists the platform's compatible drives. Rows are grouped by capacity summary so
        /// each summary appears once. For example, three rows where two share a summary give two
        /// entries. A null AllDrives leaves the list empty.
        /// </summary>
        private ObservableCollection<DriveSummary> GetAllDisks(bool isAllDisks)
        {

            ObservableCollection<DriveSummary> sizedDriveRows = new ObservableCollection<DriveSummary>();
            IEnumerable<GaldaLor.Synergy.Data.DM.DriveRow> rows = null;
            if (!isAllDisks)
            {
                if (System.AllDrives != null)
                {
                    rows = System.AllDrives.Select(dr => ((PhysicalDrive)dr).PhysicalModelIfKnown).Distinct();
                }
            }
            else
            {
                rows = System.BoundPlatformIfKnown.GetCompatibleDrives(false);
            }
            if (rows != null)
            {
                rows.GroupBy(d => d.GetCapacitySummary()).ToList().ForEach(g => sizedDriveRows.Add(g.Key));
            }
            return sizedDriveRows;
        }

        private void AcceptAddAggregate()
        {
            if (!ValidateInput())
            {
                return;
            }
            // A positive count means the matched drive pool cannot supply the selected drive
            // count.
            int drivesNeededToSatisfyAggrRequirement = GetNumberOfDrivesNeededToSatisfyAggrRequirement();
            if (drivesNeededToSatisfyAggrRequirement > 0)
            {
                ShowAddDriveConfirmDialog(drivesNeededToSatisfyAggrRequirement);
                // The shortfall is measured again after the dialog message is sent, so drives
                // added through the dialog count. If a shortfall remains, nothing is built or
                // changed.
                drivesNeededToSatisfyAggrRequirement = GetNumberOfDrivesNeededToSatisfyAggrRequirement();
                if (drivesNeededToSatisfyAggrRequirement > 0)
                {
                    //if funding is not enough then it should return back
                    return;
                }
            }
            if(actionMode==ActionMode.Add)
            {
                AddNewAggregate();
            }
            else
            {
                UpdateAggregate();
            }
        }

        protected void InitializeAggregateLimiter(Aggregate aggregate, DriveSummary selectedDrive)
        {
            if (selectedDrive == null)
            {
                return;
            }
            if (aggregate == null)
            {
                // New aggregates start from the policy's default RAID type. The drive count is set
                // afterwards because GetMaximumDrivesCountAvailable needs aggregateLimiter and
                // selectedDrive.
                AggregateLimiter = new AggregateLimitFinder(System.BoundPlatformIfKnown, selectedDrive);
                AggregateLimiter.SelectedRaidType = System.GetSystemSpecificPolicy<RaidPolicy>().DefaultRaidType;

                aggregateLimiter.SelectedDriveCount = GetMaximumDrivesCountAvailable();

            }
            else

                AggregateLimiter = new AggregateLimitFinder(System.BoundPlatformIfKnown, selectedDrive)
                {
                    SelectedAggregateType = Aggregate.AggrType,
                    SelectedRaidType = Aggregate.RAIDType,
                    SelectedDriveCount = ((Aggregate.IsSyncMirrored || Aggregate.RAIDType.IsMirrored()) ? Aggregate.IntendedDriveCount / 2 : Aggregate.IntendedDriveCount),
                    SelectedRaidSize = Aggregate.RaidSize
                };

        }

        /// <summary>
        /// Drives the aggregate already owns count toward the target only when it has a controller
        /// and its first drive matches the selected summary. Free drives in the matched pool are
        /// then subtracted. For example, a target of 12 with 8 owned and 3 free needs 1; with 6
        /// free the result is -2, which is clamped to 0.
        /// </summary>
        int GetNumberOfDrivesNeededToSatisfyAggrRequirement()
        {
            int drivesNeeded = SelectedDriveCount;
            if (Aggregate.Controller != null && Aggregate.Drives != null && Aggregate.Drives.Count > 0)
            {
                var tempDriveSummary = ((PhysicalDrive)Aggregate.Drives.First()).PhysicalModelIfKnown.GetCapacitySummary();

                if (tempDriveSummary.Equals(selectedDrive))
                {
                    drivesNeeded = SelectedDriveCount - Aggregate.Drives.Count;
                }
            }
            var tempMatchedDriveGroup = GetPoolsForMatchedDriveSize();
            int neededDrives = drivesNeeded - (tempMatchedDriveGroup == null ? 0 : tempMatchedDriveGroup.Count);

            return neededDrives <= 0 ? 0 : neededDrives;
        }

        protected int GetMaximumDrivesCountAvailable()
        {
            if (aggregateLimiter == null || selectedDrive == null)
            {
                return 0;
            }
            // The result is the tighter of the system's cap for this drive type and the limiter's
            // largest count at the selected RAID size. For example, limits of 20 and 14 give 14.
            var maximumCountByDriveType = this.System.GetMaxDriveCountByDriveType(selectedDrive.DriveType);
            return Math.Min(maximumCountByDriveType, aggregateLimiter.LargestPossibleDriveCountAtSelectedRaidSize);
        }

        protected abstract void HandleLimiterChanges(object sender, PropertyChangedEventArgs e);

        private void ShowAddDriveConfirmDialog(int askedDriveCount)
        {
            var viewModel = new AddDriveConfirmDialogViewModel(this.System, selectedDrive, askedDriveCount, Mirrored);
            Mediator.Instance.NotifyColleagues(ViewModelMessages.ShowAddDriveDialog, viewModel);
        }

        private bool CheckAggregateNameExist(string aggregateName)
        {
            // The aggregate being edited is excluded by Identifier, so keeping its own name
            // passes. string.Compare here is case-sensitive, so names differing only in case are
            // not treated as duplicates.
            Aggregate name = (from a in this.controller.Aggregates where string.Compare(a.Name, aggregateName) == 0 where a.Identifier != Aggregate.Identifier select a).FirstOrDefault();
            if (name != null)
            {
                return true;
            }
            return false;
        }

        protected abstract string GetDefaultAggregateName();

        public abstract void MaxSizeAggregatePressed();

        public bool IsDriveSelected
        {
            get
            {
                if (selectedDrive != null)
                {
                    return true;
                }
                return false;
            }
        }

        protected DriveSummary selectedDrive;

        /// <summary>
        /// The aggregate is replaced by a freshly built one, and then the success message closes
        /// the dialog.
        /// </summary>
        private void AddNewAggregate()
        {
            Aggregate = BuildAggregate();
            Aggregate.Name = AggregateName;
            Mediator.Instance.NotifyColleagues(ViewModelMessages.CloseDialySuccess, this);
        }

        MatchedDriveGroup GetPoolsForMatchedDriveSize()
        {
            // Picks the first drive group on this controller whose overall summary equals the
            // selected drive. It returns null when none match, and callers treat that as zero free
            // drives.
            return builder.GetDriveGroupsForController(controller).ToList().Where(mp => mp.GetOverallDriveSummary().Equals(selectedDrive)).FirstOrDefault();
        }

        protected AggregateBuilder builder;
        protected Controller controller;
        protected ActionMode actionMode;
        protected abstract Aggregate BuildAggregate();

        protected NewAggregateAssignmentPlan BuildAggregatePlan()
        {
            MatchedDriveGroup pool = GetPoolsForMatchedDriveSize();
            // The final argument is 2 for mirrored RAID types and 1 otherwise.
            return builder.BuildNewAggregatePlan(pool, aggregateLimiter.SelectedRaidType, aggregateLimiter.SelectedRaidSize, SelectedDriveCount, AggregateType.Large64Bit, 0, aggregateLimiter.SelectedRaidType.IsMirrored()?2:1);
        }

        protected void DestroyAggregateRaidGroupsAndDriveAssignments()
        {
            // Drives are unassigned before their RAID groups are deleted. ToList takes a snapshot,
            // so the loop is not disturbed if Drives changes during unassigning.
            Aggregate.Drives.ToList().ForEach(drive => drive.UnAssign());
            Aggregate.RaidGroups.DeleteAll();
        }

        /// <summary>
        /// Clears the edited aggregate's groups and assignments, then builds a temporary aggregate
        /// through the derived BuildAggregate. Its RAID groups are moved onto the edited aggregate,
        /// and each drive is re-assigned with its existing role.
        /// </summary>
        protected void ReBuildAggregateRaidGroup()
        {
            DestroyAggregateRaidGroupsAndDriveAssignments();

            Aggregate tempAggregate = this.BuildAggregate();

            tempAggregate.RaidGroups.ToList().ForEach(
                rg =>
                {
                    rg.Aggregate = Aggregate;
                    rg.Drives.ToList().ForEach(d =>
                    {
                        // The old group link is cleared first so the drive is attached only to the
                        // moved group.
                        d.RaidGroup = null;
                        d.AssignToRaidGroup(rg, d.Role);

                    });
                });

            // The temporary aggregate is deleted only after its groups have been reattached to the
            // edited aggregate.
            tempAggregate.Delete();


        }

        protected abstract bool ShouldRaidGroupRebuild();

        protected virtual void UpdateAggregate()
        {
            // The intended drive count and capacity change only when the derived class requests a
            // rebuild. The remaining settings are copied from the limiter every time.
            if (ShouldRaidGroupRebuild())
            {
                ReBuildAggregateRaidGroup();
                Aggregate.IntendedDriveCount = SelectedDriveCount;
                Aggregate.IntendedDriveCapacityInfo = aggregateLimiter.DriveSummary;
            }


            this.Aggregate.AggrType = aggregateLimiter.SelectedAggregateType;
            this.Aggregate.RAIDType = aggregateLimiter.SelectedRaidType;
            this.Aggregate.Name = this.AggregateName;
            // This turns the whole percent back into a decimal fraction. For example, 5 becomes
            // 0.05.
            this.Aggregate.SnapReserve = SnapReservePercent / 100M;
            this.Aggregate.RaidSize = aggregateLimiter.SelectedRaidSize;
            Mediator.Instance.NotifyColleagues(ViewModelMessages.CloseDialySuccess, this);

        }
        #endregion Behavior

        /// <summary>
        /// Runs AcceptAddAggregate in both Add and Update modes. All validation happens inside that
        /// call, not in CanExecute.
        /// </summary>
        private class AcceptAddAggregateInternalCommand : ICommand
        {
            private AggregateEditorBase viewModel;

            public AcceptAddAggregateInternalCommand(AggregateEditorBase viewModel)
            {
                this.viewModel = viewModel;
            }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public event EventHandler CanExecuteChanged
            {
                // Re-query is tied to WPF's CommandManager, although CanExecute here always
                // returns true.
                add { CommandManager.RequerySuggested += value; }
                remove { CommandManager.RequerySuggested -= value; }
            }

            public void Execute(object parameter)
            {
                viewModel.AcceptAddAggregate();
            }
        }
    }
}

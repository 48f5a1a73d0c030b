using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Encapsulates a view of one or more storage shelves of the same shelf and drive type presented together to the user in the ScenariosTreeView (old UI).
    /// </summary>
    public abstract class ShelfGroup : IWeakEventListener, INotifyPropertyChanged, INeedIndirectValidation
    {
        private readonly ActionTimer driveOrShelfCountChangeDelayTimer;
        private readonly ActionTimer backgroundActivityReactionDelayTimer;
        private readonly IProvideUndo undoProvider;
        protected readonly string ShelfName;
        private TripWire driveCountWire;
        private INotifiableCollection<ContainsDrives> shelves;
        private int officialDriveCount;
        private int officialShelfCount;
        private object driveSelection;
        private object shelfSelection;

        #region Constructors and destructors

        public ShelfGroup(StorageSystem system, string shelfName)
        {
            this.System = system;
            ShelfName = shelfName;
            // This cast throws at construction if the system's model is not a ScenarioModel.
            undoProvider = ((ScenarioModel)this.System.Model).UndoProvider;
            ShelfCountAdjustmentEnabled = false;
            DriveCountAdjustmentEnabled = false;
            // Setters only store the requested value and start this 250 ms timer. The model is
            // changed in DelayTimerExpired, so a burst of spinner edits becomes one change.
            driveOrShelfCountChangeDelayTimer = new ActionTimer(250, DelayTimerExpired);
            // This 10 ms timer collapses bursts of model collection events into a single
            // RefreshFromModel.
            backgroundActivityReactionDelayTimer = new ActionTimer(10, RefreshFromModel);
            // A null shelf name is looked up as an empty name.
            Image = ShelfImages.GetShelfImageByNameWithFallback(shelfName ?? string.Empty);
        }

        protected virtual void InitializeObject()
        {
            driveSelection = GetInitialDriveSelection();
            shelfSelection = GetInitialShelfSelection();
            EnsureDriveAndShelfCollections();
            ResetDriveSelectionsList();
            ResetShelfSelectionsList();
            officialDriveCount = Drives.Count();
        }
        #endregion

        #region Model object access
        public StorageSystem System { get; private set; }

        public INotifiableCollection<ContainsDrives> Shelves
        {
            get
            {
                // The collections are built on first read, so counts and drives are available even
                // before InitializeObject runs.
                EnsureDriveAndShelfCollections();
                return shelves;
            }
        }

        public IEnumerable<Drive> Drives
        {
            get { return Shelves.SelectMany(s => s.Drives); }
        }
        #endregion

        #region "UI support"
        public bool ShelfCountAdjustmentEnabled { get; protected set; }

        public bool DriveCountAdjustmentEnabled { get; protected set; }

        /// <summary>
        /// Gets or sets the number of shelves in the group.  When this value is set, the number will not be used until a delay period has passed and no further get/set requests
        /// have been made.  When the request does go through, setting the number to 0 results in all of the shelves having been removed.
        /// </summary>
        public int ShelfCount
        {
            get
            {
                EnsureDriveAndShelfCollections();
                return this.officialShelfCount;
            }

            set
            {
                SetCountRequestAndStartClock(ref this.officialShelfCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the number of drives in the group.  When this value is set, the number will not be used until a delay period has passed and no further get/set requests
        /// have been made.
        /// </summary>
        public int DriveCount
        {
            get
            {
                EnsureDriveAndShelfCollections();
                return officialDriveCount;
            }

            set
            {
                SetCountRequestAndStartClock(ref officialDriveCount, value);
            }
        }

        private void SetCountRequestAndStartClock(ref int requestProperty, int value)
        {
            requestProperty = value;
            driveOrShelfCountChangeDelayTimer.Start();
        }

        private void DelayTimerExpired()
        {
            // Only one kind of change is applied per expiry. The shelf count is checked first, and
            // a drive count request is applied only when the shelf count already matches the
            // model.
            if (officialShelfCount != Shelves.Count)
            {
                AdjustDriveOrShelfCountIfOK(this.ChangeShelfCount, officialShelfCount, ShelfCountAdjustmentEnabled);
            }
            else if (officialDriveCount != Drives.Count())
            {
                AdjustDriveOrShelfCountIfOK(this.ChangeDriveCount, officialDriveCount, DriveCountAdjustmentEnabled);
            }

            // This fires on every expiry while the count is zero, including the forced expiry from
            // the DriveSelection setter, even when nothing changed.
            if (officialShelfCount == 0)
            {
                OnLargeUserChange();
            }
            
            // The empty property name tells bindings that all properties changed, so GroupOpacity
            // and BorderBrush refresh along with the counts.
            NotifyGlobalPropertyChange();
        }

        private static void AdjustDriveOrShelfCountIfOK(Action<int> changeMethod, int officialValue, bool changePermitted)
        {
            // Both flags start false in the constructor, so a derived class must enable the
            // matching adjustment before the count differs from the model, or this throws.
            if (!changePermitted)
            {
                throw new InvalidOperationException();
            }

            changeMethod(officialValue);
        }

        protected abstract void ChangeShelfCount(int newShelfCount);

        protected abstract void ChangeDriveCount(int newDriveCount);

        public int DriveCountLargeChange { get; protected set; }

        public int DriveCountMaximum { get; protected set; }

        private void EnsureDriveAndShelfCollections()
        {
            if (shelves == null)
            {
                RefreshFromModel();
            }
        }

        protected void RefreshShelvesWithoutUpdatingOfficialDriveCount()
        {
            // The listener on the old index is removed before it is replaced, so events from it
            // are no longer received.
            UnhookAndRemoveIndex(ref shelves);
            // The shelf count request is overwritten with the filtered model count, and a pending
            // drive count request is kept.
            shelves = ReplaceCollectionAndResubscribe<ContainsDrives>(System.DriveContainers, StorageSystemMatchesAndShelfMatches, ref officialShelfCount);
        }

        public void RefreshFromModel()
        {
            RefreshShelvesWithoutUpdatingOfficialDriveCount();
            // This recomputes the drive count from the model and discards any pending drive count
            // request.
            officialDriveCount = GetTotalDriveCountAndWireCollections();
            OnPropertyChanged("DriveCount");
        }

        private int GetTotalDriveCountAndWireCollections()
        {
            // A new wire replaces the old one on each refresh. Every shelf's Drives collection is
            // read through it, and arming it with the reaction timer's Start schedules a later
            // refresh instead of running one at once.
            driveCountWire = new TripWire();
            var total = Shelves.Select(shelf => driveCountWire.GetValueAndWire(shelf, s => s.Drives).Count).Sum();
            driveCountWire.Arm(backgroundActivityReactionDelayTimer.Start);
            return total;
        }

        private INotifiableCollection<T> ReplaceCollectionAndResubscribe<T>(INotifyCollectionChanged originalCollection, Predicate<T> filter, ref int officialCount) where T : class
        {
            var newCollection = DerivesIndexesFromModelIndexes.DeriveIndex(originalCollection, filter, this);
            officialCount = newCollection.Count;
            CollectionChangedEventManager.AddListener(newCollection, this);
            return newCollection;
        }

        private void UnhookAndRemoveIndex<T>(ref INotifiableCollection<T> collection)
        {
            if (collection != null)
            {
                CollectionChangedEventManager.RemoveListener(collection, this);
                collection = null;
            }
        }

        #region Selection support
        /// <summary>
        /// Determines whether the state of the given model shelf project matches the state represented by the instance of this view-model class.
        /// </summary>
        /// <returns>
        /// Whether the given shelf is one of the ones we're supposed to be showing.
        /// </returns>
        /// <param name="shelf">
        /// The shelf to test.
        /// </param>
        private bool StorageSystemMatchesAndShelfMatches(ContainsDrives shelf)
        {
            // The shelf must belong to this exact storage system instance as well as pass the
            // derived group test.
            return (shelf != null) && (shelf.StorageSystem == System) && ShelfMatches(shelf);
        }

        /// <summary>
        /// When overridden in a derived class, returns whether the given shelf belongs to this group.
        /// </summary>
        /// <param name="shelf">The shelf to test.</param>
        /// <returns>Whether the shelf belongs to this group.</returns>
        protected abstract bool ShelfMatches(ContainsDrives shelf);

        /// <summary>
        /// Returns true if the targeted drive is one of the ones we are in charge of modifying.
        /// </summary>
        /// <param name="drive">
        /// The drive that's in question
        /// </param>
        /// <returns>
        /// whether the drive is one of the ones we are responsible for operating on
        /// </returns>
        private bool DriveIsInOneOfOurShelves(Drive drive)
        {
            // The shelves field is read directly here, without the lazy build done by Shelves.
            return this.shelves.Contains(drive.Container);
        }

        /// <summary>
        /// When overrided in a derived class, returns the current model values represented by this object.
        /// </summary>
        protected virtual object GetInitialDriveSelection()
        {
            return DeterminesEffectiveDriveModel.GetEffectivePartNumber(Drives);
        }

        /// <summary>
        /// When overrided in a derived class, returns the current model values represented by this object.
        /// </summary>
        protected virtual object GetInitialShelfSelection()
        {
            return ShelfName;
        }

        /// <summary>
        /// Repopulates PossibleDriveSelections with whatever's common to all shelf groups.
        /// </summary>
        protected void ResetDriveSelectionsList()
        {
            PossibleDriveSelections = GetPossibleDriveSelections();
        }

        /// <summary>
        /// Repopulates the PossibleShelfSelections list with all of the shelves that may be designated.
        /// </summary>
        /// <remarks>
        /// This method does NOT force the reselection of the selected shelf.
        /// </remarks>
        protected void ResetShelfSelectionsList()
        {
            PossibleShelfSelections = GetPossibleShelfSelections();
        }

        /// <summary>
        /// Retrieves the list of drives that this shelf may be set to using the menu.
        /// </summary>
        /// <returns>
        /// The list of choices to populate the menu.
        /// </returns>
        protected virtual IEnumerable<object> GetPossibleDriveSelections()
        {
            // This gives one entry per distinct effective part number, and is empty when the group
            // has no drives.
            return Drives.Select(d => DeterminesEffectiveDriveModel.GetEffectivePartNumber(d)).Distinct();
        }

        /// <summary>
        /// Retrieves the list of shelves that this object may be set to using the corresponding menu.
        /// </summary>
        /// <returns>The list of choices to populate the menu.</returns>
        protected virtual IEnumerable<object> GetPossibleShelfSelections()
        {
            return new[] { ShelfName };
        }

        /// <summary>
        /// Enumumerates the possible selections to present in the drive selection drop-down list.
        /// </summary>
        public IEnumerable<object> PossibleDriveSelections { get; private set; }

        /// <summary>
        /// Gets the possible selections to present in the shelf selection drop-down list.
        /// </summary>
        public IEnumerable<object> PossibleShelfSelections { get; private set; }

        /// <summary>
        /// Gets or sets the selected drive type.  
        /// </summary>
        public virtual object DriveSelection
        {
            get
            {
                return this.driveSelection;
            }

            set
            {
                // Pending count edits are applied first, so the DriveCount test below sees a count
                // that has reached the model.
                ForceTimerExpiration();
                ChangeDrivesAndRevertSelectionUnlessDrivesPresent(value);
            }
        }

        /// <summary>
        /// Changes the drive type if there are any drives, but do not closely track what the menu should say
        /// if there are no drives.  Having NO drives means that interacting with the menu is acting on the default choice.
        /// After you add shelves, you do not have no drives any more, so it will then say the default instead of whatever happened
        /// to be show when there were no shelves.
        /// </summary>
        /// <param name="value">The value.</param>
        private void ChangeDrivesAndRevertSelectionUnlessDrivesPresent(object value)
        {
            // With no drives, the choice is only remembered and becomes the default once shelves
            // are added.
            if (this.DriveCount == 0)
            {
                this.driveSelection = value;
            }
            else
            {
                ChangeDrivesToMatchProposedSelectionThenChangeSelectionBack(value);
            }
        }

        private void ChangeDrivesToMatchProposedSelectionThenChangeSelectionBack(object value)
        {
            this.ChangeDrivesToMatchSelection(value);
            // driveSelection is left unchanged on this path, so the notification makes the menu
            // re-read the old value and snap back, while the model now carries the new drive type.
            OnPropertyChanged("DriveSelection");
            OnLargeUserChange();
        }

        /// <summary>
        /// When overriden in a derived class, changes the model to that represented by the given drive selection.
        /// </summary>
        /// <param name="driveSelection">
        /// The new selection.
        /// </param>
        protected abstract void ChangeDrivesToMatchSelection(object driveSelection);

        public object ShelfSelection
        {
            get
            {
                return this.shelfSelection;
            }

            set
            {
                this.ChangeShelvesToMatchSelection(value);
                OnPropertyChanged("ShelfSelection");
                OnLargeUserChange();
            }
        }

        protected abstract void ChangeShelvesToMatchSelection(object shelfSelection);

        #endregion
        #endregion

        #region UI objects
        private void ForceTimerExpiration()
        {
            driveOrShelfCountChangeDelayTimer.Stop();
            // The timer is stopped before the direct call so the same request is not applied again
            // when it would have fired.
            DelayTimerExpired();
        }

        /// <summary>
        /// Gets the image to display in this window.
        /// </summary>
        public object Image { get; private set; }

        /// <summary>
        /// Gets the opacity of this group in the user interface, based on whether
        /// this group is empty or not.
        /// </summary>
        public double GroupOpacity
        {
            // This uses the requested count, which is set the moment the user edits it.
            // BorderBrush below uses the model's shelf count instead.
            get { return (ShelfCount != 0) ? 1.0 : 0.50; }
        }

        /// <summary>
        /// Gets the brush for coloring the outline of this object on the left side of the GUI.
        /// </summary>
        public Brush BorderBrush
        {
            get
            {
                var color = GetBorderColor();

                // The shelves field is read directly, so the collections must already be built, as
                // InitializeObject does.
                if (shelves.Count == 0)
                {
                    color = Desaturate(color, 0.5);
                }

                return new SolidColorBrush(color);
            }
        }

        /// <summary>Returns the border color of this shelf group in the ScenariosTreeView (old UI).</summary>
        /// <returns>Border color.</returns>
        protected abstract Color GetBorderColor();

        private static Color Desaturate(Color color, double factor)
        {
            // This is a weighted brightness. For pure red (255,0,0) at factor 0.5: gray = 78.69,
            // red = 127 + 39 = 166, green and blue = 0 + 39 = 39, giving (166,39,39).
            var gray = color.R * 0.3086 + color.G * 0.6094 + color.B * 0.0820;
            Func<byte, byte> change = (byte intensity) => DesaturateOneComponent(intensity, gray, factor);
            return Color.FromRgb(change(color.R), change(color.G), change(color.B));
        }

        private static byte DesaturateOneComponent(byte original, double gray, double factor)
        {
            // Both casts truncate toward zero. Min keeps the sum within byte range.
            var reducedOriginal = (byte)(original * factor);
            var augmentedGray = (byte)(gray * (1.0 - factor));
            return (byte)(Math.Min(255, reducedOriginal + augmentedGray));
        }
        #endregion

        #region Weak event stuff

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            HandleWeakEvent(managerType, sender, e);
            // This always reports the event as handled, including events that HandleWeakEvent
            // ignores.
            return true;
        }

        /// <summary>
        /// Handles weak events; a change of the shelf collection triggers a delayed refresh from the model.
        /// </summary>
        /// <param name="managerType">The type of the weak event manager.</param>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        protected virtual void HandleWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Only events from the current index are acted on. Events from any other sender are
            // ignored.
            if (object.ReferenceEquals(sender, shelves))
            {
                backgroundActivityReactionDelayTimer.Start();
            }
        }
        #endregion

        protected static string DescribeOperation(string presentTenseVerb, int number, string singularNoun)
        {
            // This produces "verb number noun", with the noun pluralized to match the number.
            return string.Format("{0} {1} {2}", presentTenseVerb, number, PluralizationHelper.ToWellPluralizedString(number, singularNoun));
        }

        protected bool IsInsideUndoGroup
        {
            get 
            {
                return undoProvider.IsInsideUndoGroup;
            }
        }

        protected IDisposable GetUndoWrapper(string description)
        {
            return new UndoGroupWrapper(undoProvider, description);
        }

        protected IDisposable GetUndoWrapper(string format, params object[] args)
        {
            return new UndoGroupWrapper(undoProvider, format, args);
        }

        protected void NotifyGlobalPropertyChange()
        {
            OnPropertyChanged(string.Empty);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // A null name is sent as empty, which bindings treat as all properties changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName ?? string.Empty));
            }
        }

        protected void OnLargeUserChange()
        {
            if (UserMadeLargeChange != null)
            {
                UserMadeLargeChange(this, new EventArgs());
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<EventArgs> UserMadeLargeChange;

        #endregion

        public virtual void GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            Trace.TraceInformation("validation: ShelfGroup.GetNewTarget(\"{0}\", ...)", propertyName);
            // Validation of DriveSelection is redirected to the first shelf's Drives. With no
            // shelves the target stays unchanged.
            if (propertyName == "DriveSelection" && Shelves.Any())
            {
                targetChanger.SetNewTarget(Shelves.First(), "Drives");
            }
        }
    }
}

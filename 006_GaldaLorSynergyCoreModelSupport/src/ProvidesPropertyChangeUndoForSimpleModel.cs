/*
 * Records change notifications from a model as an undo list and replays them backwards.
 * AcceptIndexedCollectionChangedEventArgs turns each notification into an EncapsulatedChange
 * through EncapsulatedChange.For, merges it into the previous entry when both touch the same
 * property of the same object, and appends it otherwise. BeginUndoGroup and EndUndoGroup bracket
 * entries with sentinels so that UndoOnce reverts a whole group in one step. Whether tracking is
 * on is simply whether the list exists. The undo methods detach the list before running any undo,
 * so notifications raised by the restoring setters are not recorded. UndoOnce then reattaches the
 * list.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Specialized;
using GaldaLor.Synergy.Core.Aspects;


namespace GaldaLor.Synergy.Core.ModelSupport {

  public class ProvidesPropertyChangeUndoForSimpleModel : IProvideUndo, INotifyPropertyChanged {

    private string descriptionOfMostRecentChange;
    /// <summary>
    /// Oldest entry first and newest last, with group sentinels mixed in; null whenever tracking is
    /// off.
    /// </summary>
    private List<EncapsulatedChange> changesToUndo;
    /// <summary>
    /// This is a single flag rather than a depth count. A BeginUndoGroup inside an open group
    /// leaves it true, and the first EndUndoGroup clears it.
    /// </summary>
    private bool inUndoGroup;

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Always starts a fresh list, so any history already recorded is dropped without being undone.
    /// </summary>
    public void StartTracking () {
      this.changesToUndo = new List<EncapsulatedChange>();
      OnPropertyChanged("IsTracking");
    }

    /// <summary>
    /// Drops the history without undoing it and does not raise HasChangesToUndo.
    /// </summary>
    public void StopTracking () {
      this.changesToUndo  = null;
      this.DescriptionOfMostRecentChange = null;
      OnPropertyChanged("IsTracking");
    }

    /// <summary>
    /// The list is detached first, so an undo inside the loop cannot append to it. The method
    /// expects tracking to be on, because with a null list Reverse throws. If an entry's Undo
    /// throws, the entries after it stay applied and tracking stays off.
    /// </summary>
    public void UndoAndStopTracking () {
      List<EncapsulatedChange> allChanges = GetChangesAndStopTracking();
      allChanges.Reverse();
      foreach (var change in allChanges) change.Undo();
      this.DescriptionOfMostRecentChange = null;
      OnPropertyChanged("IsTracking");
      if (allChanges.Count > 0) OnPropertyChanged("HasChangesToUndo");
    }

    /// <summary>
    /// Expects tracking to be on. The label is shown at once and is kept for the whole group,
    /// because AcceptIndexedCollectionChangedEventArgs does not overwrite the description while the
    /// group is open.
    /// </summary>
    public void BeginUndoGroup (string changeDescription) {
      this.inUndoGroup = true;
      changesToUndo.Add(new EncapsulatedChange.Sentinel.GroupStart(changeDescription));
      this.DescriptionOfMostRecentChange = changeDescription;
      if (changesToUndo.Count == 1) OnPropertyChanged("HasChangesToUndo");
    }

    public void EndUndoGroup () {
      // The current description is still the group label, so the closing sentinel carries it.
      // UndoOnce can later show that label again.
      changesToUndo.Add(new EncapsulatedChange.Sentinel.GroupEnd(this.DescriptionOfMostRecentChange));
      this.inUndoGroup = false;
    }

    public bool IsInsideUndoGroup { get { return this.inUndoGroup; } }

    /// <summary>
    /// Expects tracking to be on with at least one entry, because popping from an empty list throws
    /// ArgumentOutOfRangeException. If any Undo throws, the list is never reattached and tracking
    /// is left off.
    /// </summary>
    public void UndoOnce () {
      List<EncapsulatedChange> allChanges = GetChangesAndStopTracking();
      var changeBeingUndone = PopLastEntryFrom(allChanges);
      // Starting from a GroupEnd, the loop pops and undoes entries until it reaches the matching
      // GroupStart, which is removed but not undone. Example: [A, Start, B, C, End] undoes End, C
      // and B and leaves [A]. If the group is still open, the last entry is not a GroupEnd, so
      // only that entry is undone.
      if (changeBeingUndone is EncapsulatedChange.Sentinel.GroupEnd) {
        do {
          changeBeingUndone.Undo();
          changeBeingUndone = PopLastEntryFrom(allChanges);
        } while (!(changeBeingUndone is EncapsulatedChange.Sentinel.GroupStart));
      } else {
        changeBeingUndone.Undo();
      }
      // Reattaching only after every undo has run keeps the notifications from those undos out of
      // the history.
      ResumeTrackingWithTheseChanges(allChanges);
      if (allChanges.Count == 0) {
        this.DescriptionOfMostRecentChange = null;
        OnPropertyChanged("HasChangesToUndo");
      } else {
        // The new last entry may be a GroupEnd, in which case the group label is shown.
        this.DescriptionOfMostRecentChange = PeekAtLastEntryFrom(allChanges).Description;
      }
    }

    private static EncapsulatedChange PopLastEntryFrom (List<EncapsulatedChange> changes) {  // c# doesn't have a Stack.ReverseForEach method
      int lastItem = changes.Count - 1;
      EncapsulatedChange change = changes[lastItem];
      changes.RemoveAt(lastItem);
      return change;
    }

    private static EncapsulatedChange PeekAtLastEntryFrom (List<EncapsulatedChange> changes) {   // c# doesn't have a Stack.ReverseForEach method
      int lastItem = changes.Count - 1;
      EncapsulatedChange change = changes[lastItem];
      return change;
    }

    /// <summary>
    /// The caller becomes the owner of the returned list, which is null when tracking is off.
    /// </summary>
    private List<EncapsulatedChange> GetChangesAndStopTracking () {
      // the IsTracking property (as seen by gui) turns false only after undo completes
      List<EncapsulatedChange> allChanges = this.changesToUndo;
      this.changesToUndo = null;  // must go away before any code executes code in response to undo
      return allChanges;
    }

    private void ResumeTrackingWithTheseChanges (List<EncapsulatedChange> changesToUndo) {
      // private variable because there's no need for the customary observability
      this.changesToUndo = changesToUndo;
    }

    public bool IsTracking { get { return (this.changesToUndo != null); } }

    public bool HasChangesToUndo { get { return null != this.changesToUndo && this.changesToUndo.Count > 0; } }

    /// <summary>
    /// Every assignment is traced and raises PropertyChanged, even when the value does not change.
    /// </summary>
    public string DescriptionOfMostRecentChange {
      get {
        return this.descriptionOfMostRecentChange;
      }
      set {
        this.descriptionOfMostRecentChange = value;
        Trace.TraceInformation(string.Format("undo: {0}", value));
        OnPropertyChanged("DescriptionOfMostRecentChange");
      }
    }

    public void AcceptIndexedCollectionChangedEventArgs (IndexedCollectionChangedEventArgs args) {

      // undo is no-op until tracking begins and after tracking ends
      if (this.changesToUndo != null) {

	// For returns null for suppressed notifications, and those are dropped.
	EncapsulatedChange newEvent = EncapsulatedChange.For(args);
	if (null == newEvent) return;

        // When folding, the older entry is kept because it already holds the earliest original
        // value, and the new one is discarded. Example: Name set "a", then "b", then "c" leaves
        // one entry, and undoing it writes "a". Its description reads the current value live, so
        // it shows "c".
        if (CouldFoldNewEventIntoPreviousEvent(newEvent)) {
          newEvent = changesToUndo[changesToUndo.Count - 1];
        } else {
          this.changesToUndo.Add(newEvent);
        }

        if (!this.IsInsideUndoGroup) this.DescriptionOfMostRecentChange = newEvent.Description;

        // Count reaches 1 only when the first entry is appended, because folding never changes the
        // count.
        if (this.changesToUndo.Count == 1) OnPropertyChanged("HasChangesToUndo");
      }
    }

    private bool CouldFoldNewEventIntoPreviousEvent (EncapsulatedChange newEvent) {
      // Only the newest entry is asked. A sentinel in that position keeps the base Fold, which
      // returns false, so changes never merge across a group boundary.
      return (this.changesToUndo.Count > 0 && this.changesToUndo[this.changesToUndo.Count - 1].Fold(newEvent));
    }

    private void OnPropertyChanged (string propertyName) {
      if (this.PropertyChanged != null) this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A single undoable record. Fold returns true when this entry absorbs otherChange, and the
    /// caller then discards otherChange.
    /// </summary>
    private abstract class EncapsulatedChange {
      public abstract string Description {
        get;
      }
      public abstract void Undo ();
      public virtual bool Fold (EncapsulatedChange otherChange) { return false; }
      /// <summary>
      /// Collection adds and removes are rewritten as a change to the item's "Model" property, and
      /// only the first item in NewItems or OldItems is recorded. Adds pass null and removes pass
      /// the sending collection, and the membership description tells create from delete by whether
      /// OriginalValue is null. Other collection actions, and property notifications that are not
      /// ExtendedPropertyChangedEventArgs, become non-undoable entries.
      /// </summary>
      public static EncapsulatedChange For (IndexedCollectionChangedEventArgs args) {
        if (ShouldSuppress(args)) return null;
        else if (args.OriginalEventArgs is ExtendedPropertyChangedEventArgs) {
          return new EncapsulatedChange.EncapsulatedPropertyChange(args);
        } else if (args.OriginalEventArgs is NotifyCollectionChangedEventArgs) {
          NotifyCollectionChangedEventArgs collChangedArgs = args.OriginalEventArgs as NotifyCollectionChangedEventArgs;
          switch (collChangedArgs.Action) {
          case NotifyCollectionChangedAction.Add:
            var addedArgs = new IndexedCollectionChangedEventArgs(collChangedArgs.NewItems[0], new ExtendedPropertyChangedEventArgs("Model", null, null));
            return new EncapsulatedChange.EncapsulatedPropertyChange(addedArgs);
          case NotifyCollectionChangedAction.Remove:
            var removedArgs = new IndexedCollectionChangedEventArgs(collChangedArgs.OldItems[0], new ExtendedPropertyChangedEventArgs("Model", args.OriginalSender, null));
            return new EncapsulatedChange.EncapsulatedPropertyChange(removedArgs);
          default:
            return new EncapsulatedChange.EncapsulatedNonUndoableChange(args);
          }
        } else return new EncapsulatedChange.EncapsulatedNonUndoableChange(args);
      }

      /// <summary>
      /// Skips notifications with an empty property name, notifications that IsSafeToIgnoreForUndo
      /// accepts, and read-only properties. A name with no matching property on the sender throws
      /// instead of being recorded. Notifications that are not property changes are never
      /// suppressed.
      /// </summary>
      private static bool ShouldSuppress (IndexedCollectionChangedEventArgs args) {
        if (args.OriginalEventArgs is PropertyChangedEventArgs) {
          PropertyChangedEventArgs propChangedArgs = args.OriginalEventArgs as PropertyChangedEventArgs;
          if (string.IsNullOrEmpty(propChangedArgs.PropertyName)) return true;
          if (ExtendsPropertyChangedEventArgs.IsSafeToIgnoreForUndo(propChangedArgs)) return true;
          PropertyInfo property = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(args.OriginalSender, propChangedArgs.PropertyName);
          if (property == null) {
            string complaint = string.Format("advertised change for absent property {0}", propChangedArgs.PropertyName);
            throw new InvalidOperationException(complaint);
          }
          if (!property.CanWrite) return true;
        }
        return false;
      }

      /// <summary>
      /// Marks the boundaries of a group. Its Undo does nothing and it inherits the Fold that
      /// returns false.
      /// </summary>
      internal abstract class Sentinel : EncapsulatedChange {
        private readonly string description;

        public Sentinel (string description) : base () { this.description = description; }

        public override string Description { get { return this.description; } }

        public override void Undo () {
          // no-op
        }

        internal class GroupStart : EncapsulatedChange.Sentinel {
          public GroupStart (string description) : base(description) { }
        }

        internal class GroupEnd : EncapsulatedChange.Sentinel {
          public GroupEnd (string description) : base(description) { }
        }
      }

      /// <summary>
      /// Recorded so the history stays in order, but undoing it throws NotImplementedException,
      /// which aborts UndoOnce or UndoAndStopTracking partway through.
      /// </summary>
      private class EncapsulatedNonUndoableChange : EncapsulatedChange {
        private readonly IndexedCollectionChangedEventArgs args;

        public EncapsulatedNonUndoableChange (IndexedCollectionChangedEventArgs args) : base() {
          this.args = args;
        }

        public override void Undo () {
          string cause = string.Format("cannot undo: {0}", args);
          throw new NotImplementedException(cause);
        }

        public override string Description { get { return "NON-UNDOABLE OPERATION"; } }
      }

      private class EncapsulatedPropertyChange : EncapsulatedChange {
        private readonly ExtendedPropertyChangedEventArgs notification;
        private readonly object target;

        public EncapsulatedPropertyChange (IndexedCollectionChangedEventArgs args) : base() {
          this.notification = (ExtendedPropertyChangedEventArgs) args.OriginalEventArgs;
          this.target = args.OriginalSender;
        }

        /// <summary>
        /// Merging needs the same target object by reference and the same property name. It also
        /// needs this older entry to hold an original value, so the merged entry can still be
        /// undone.
        /// </summary>
        public override bool Fold (EncapsulatedChange otherChange) {
          if (otherChange is EncapsulatedChange.EncapsulatedPropertyChange == false) return false;
          EncapsulatedChange.EncapsulatedPropertyChange otherPropertyChange = otherChange as EncapsulatedChange.EncapsulatedPropertyChange;
          return object.ReferenceEquals(otherPropertyChange.target, this.target) &&
            otherPropertyChange.notification.PropertyName == this.notification.PropertyName &&
            this.notification.IsOriginalValuePresent == true;  // fold consecutive changes to the same property
        }

        /// <summary>
        /// For "Model" entries this writes the stored null or collection back to the item's Model
        /// property, which is how adds and removes are reverted.
        /// </summary>
        public override void Undo () {
          // these don't need to be undone
          if (notification.IsSafeToIgnoreForUndo) return;

          PropertyInfo property = this.GetPropertyInfo();

          if (property == null) return;

          // don't try to write to read-only values
          if (!property.CanWrite) return;

          if (this.notification.IsOriginalValuePresent) {
            property.SetValue(this.target, this.notification.OriginalValue, null);
          } else {
            string complaint = string.Format("cannot undo change to {0}.{1}: original value not preserved", this.target, property.Name);
            throw new InvalidOperationException(complaint);
          }
        }

        /// <summary>
        /// Computed on every read, so current values reflect the object at the time the description
        /// is read, not at the time the change was recorded.
        /// </summary>
        public override string Description {
          get {
            if (!string.IsNullOrEmpty(this.notification.AlternativeDescription)) {
              return string.Format("{0}: {1}", GetNameOf(target), notification.AlternativeDescription);
            } else if (this.notification.PropertyName == "Model") {
              return GetDescriptionOfModelMembershipChange();
            } else {
              return GetDescriptionOfPropertyChange();
            }
          }
        }

        /// <summary>
        /// Example: adding an object of type Widget named "w1" reads "create widget: w1", and
        /// without a name it reads "create widget".
        /// </summary>
        private string GetDescriptionOfModelMembershipChange () {
          string entityType = target.GetType().Name.ToLower();
          string entityName = GetNameOfOrNull(target);
          string memberAction = this.notification.OriginalValue == null ? "create" : "delete";
          if (entityName == null) return string.Format("{0} {1}", memberAction, entityType);
          else return string.Format("{0} {1}: {2}", memberAction, entityType, entityName);
        }

        /// <summary>
        /// Example: Size going from 3 to 5 on an object named "box" reads box.Size = 5 (was 3). For
        /// a Name change from "a" to "b", the entity is the old name: a.Name = "b" (was "a"). A
        /// missing original value shows as UNKNOWN.
        /// </summary>
        private string GetDescriptionOfPropertyChange () {
          PropertyInfo propInfo = GetPropertyInfo();
          Func<object, string> describer = GetDescriber(propInfo);
          object currentValue = propInfo.GetValue(target, null);
          object oldValue = this.notification.IsOriginalValuePresent ? this.notification.OriginalValue : "UNKNOWN";
          string entityName = this.notification.PropertyName == "Name" ? (string) oldValue : GetNameOf(target);
          return string.Format("{0}.{1} = {2} (was {3})", entityName, this.notification.PropertyName, describer(currentValue), describer(oldValue));
        }

        private static Func<object, string> GetDescriber (PropertyInfo propInfo) {
          if (propInfo.PropertyType == typeof(string)) return DescribeString;
          else return DescribeValue;
        }

        /// <summary>
        /// Values of type BelongsToModel are shown by their Name rather than by ToString.
        /// </summary>
        private static string DescribeValue (object value) {
          if (value == null) return "not set";
          else if (value is BelongsToModel) return GetNameOf(value);
          else return value.ToString();
        }

        private static string DescribeString (object value) {
          if (string.IsNullOrEmpty((string)value)) return "not set";
          else return string.Format("\"{0}\"", value);
        }

        /// <summary>
        /// Reads Name by reflection and expects it to be a string. Returns null when there is no
        /// Name property or its value is empty.
        /// </summary>
        private static string GetNameOfOrNull (object target) {
	  PropertyInfo nameProperty = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(target, "Name");
          string name = (nameProperty == null) ? null : (string) nameProperty.GetValue(target, null);
          if (string.IsNullOrEmpty(name)) return null;
          return name;
        }

        private static string GetNameOf (object target) {
          // Example: an unnamed Widget is shown as "(widget)".
          return GetNameOfOrNull(target) ?? string.Format("({0})", target.GetType().Name.ToLower());
        }

        private PropertyInfo GetPropertyInfo () {
          return CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo(target, this.notification.PropertyName);
        }
      }
    }
  }
}

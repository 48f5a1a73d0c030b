/*
 * A WPF view model for editing one infinite volume: it wraps the volume, builds an
 * InfiniteVolumeBuilder and a manual sizing editor over it, and creates child view models for
 * snapshots, options and deduplication when asked. Changes to the volume's sizing properties
 * rebuild its constituents inside an undo group. Weak event listeners watch the cluster's storage
 * systems, the vserver's mapped aggregates, each controller's aggregates and each storage system's
 * BoundPlatformIfKnown, and any such change refreshes Aggregates and MaxDataConsitituenTiB.
 * BeginEdit saves the volume's guarantee option, and CancelEdit writes it back and rebuilds.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	public class InfiniteVolumeDetailsViewModel : StorageContainersViewModelBase, IWeakEventListener
	{
		/// <summary>
		/// Property names of the volume whose change makes RefreshProperties rebuild the
		/// constituents.
		/// </summary>
		private static readonly string[] VolumeSubscriptions = new[] { "MaxDataConstituentSize", "MaxNamespaceConstituentSize", "NamespaceAggregate" };

		[AutoNotifyPropertyChanged]
		public decimal MaxDataConsitituenTiB { get; private set; }

		[AutoNotifyPropertyChanged]
		public InfiniteVolume Volume { get; private set; }

		[AutoNotifyPropertyChanged]
		public VolumeSizingEditorBase SizingEditor { get; set; }

		[AutoNotifyPropertyChanged]
		public VolumeSnapshotsViewModel VolumeSnapshotsViewModel { get; private set; }

        [AutoNotifyPropertyChanged]
        public IProvideUndo UndoProvider { get; private set; }

		/// <summary>
		/// Each Make call builds a new child view model for the current Volume and stores it,
		/// replacing any earlier instance instead of reusing it.
		/// </summary>
		public VolumeSnapshotsViewModel MakeVolumeSnapshotsViewModel() {
			VolumeSnapshotsViewModel = new VolumeSnapshotsViewModel(Volume);
			return VolumeSnapshotsViewModel;
		}

        [AutoNotifyPropertyChanged]
        public VolumeOptionsViewModel VolumeOptionsViewModel { get; private set; }

        public VolumeOptionsViewModel MakeVolumeOptionsViewModel()
        {
            VolumeOptionsViewModel = new VolumeOptionsViewModel(Volume);
            return VolumeOptionsViewModel;
        }

        [AutoNotifyPropertyChanged]
        public VolumeDeduplicationViewModel VolumeDeduplicationViewModel { get; private set; }

        public VolumeDeduplicationViewModel MakeVolumeDeduplicationViewModel()
        {
            VolumeDeduplicationViewModel = new VolumeDeduplicationViewModel(Volume);
            return VolumeDeduplicationViewModel;
        }

        [AutoNotifyPropertyChanged]
		public new bool IsSelected { get; set; }

        [AutoNotifyPropertyChanged]
        public int SnapReservePercent { get; set; }

        public InfiniteVolumeDetailsViewModel Self
        {
            get { return this; }
        }
		/// <summary>
		/// Guarantee value read by BeginEdit and written back by CancelEdit; it stays null if
		/// CancelEdit runs before any BeginEdit.
		/// </summary>
		private string volGuarateeBeforeEditing;

        private InfiniteVolumeBuilder builder;

		/// <summary>
		/// The builder must exist before SetManualEditor, which hands it to the editor. The
		/// volume's model must be a ScenarioModel, or the cast for UndoProvider throws. AddListener
		/// also needs the volume's VServer and Cluster to be non-null.
		/// </summary>
		public InfiniteVolumeDetailsViewModel(InfiniteVolume volume)
        {
            ObjectTitle = "Infinite Volume Details";
			Volume = volume;
			builder = new InfiniteVolumeBuilder(volume);
			SnapReservePercent = Volume.SnapReserve_Pct;
			((BelongsToModel)Volume).PropertyChanged += RefreshProperties;
			SetManualEditor();
			UndoProvider = ((Model.Things.ScenarioModel)((BelongsToModel)volume).Model).UndoProvider;
            InitialMaxDataConstituent();
			AddListener();
		}

		/// <summary>
		/// Controller aggregate lists are subscribed only for controllers present now. The
		/// StorageSystems subscription lets ReceiveWeakEvent add property listeners for storage
		/// systems added later.
		/// </summary>
		private void AddListener() {
			CollectionChangedEventManager.AddListener(Volume.VServer.Cluster.StorageSystems, this);
			CollectionChangedEventManager.AddListener(Volume.VServer.MappedAggregates, this);
			foreach (var storageSystem in Volume.VServer.Cluster.StorageSystems) {
				PropertyChangedEventManager.AddListener(storageSystem, this, "BoundPlatformIfKnown");
				foreach (var controller in storageSystem.Controllers) {
					CollectionChangedEventManager.AddListener(controller.Aggregates, this);
				}
			}
		}

		private void SetManualEditor() {
			SizingEditor = new InfiniteVolumeManualSizingEditor(Volume, builder);
			// ManualSizingEditor is derived from SizingEditor, so its change is announced here by
			// hand.
			this.OnPropertyChanged("ManualSizingEditor");
		}

		public override UserControl CreateView() {
			return new InfiniteVolumeDetailsView();
		}
		public INotifiableCollection<VServer> VServers {
			get {
				return GetBelongedCluster() == null ? null : GetBelongedCluster().VServers;
			}
		}
		
		public ObservableCollection<Aggregate> Aggregates {
			get {
				// Each read builds a new snapshot collection, so bindings only see new aggregates
				// once "Aggregates" is raised.
				return Volume.VServer==null ? null : new ObservableCollection<Aggregate>(Volume.VServer.GetVServerAggregateList());
			}
		}
		
		public INotifiableCollection<Volume> Constituents {
			// Volumes in the model whose InfiniVol is this volume.
			get { return ((BelongsToModel)Volume).Model.DeriveIndex<Volume>(v => v.InfiniVol == Volume, this); }
		}

		public InfiniteVolumeManualSizingEditor ManualSizingEditor {
			get { return SizingEditor as InfiniteVolumeManualSizingEditor; }
		}
		
		public void RefreshProperties(object sender, PropertyChangedEventArgs arg) {
			// && binds tighter than ||, so a null argument always rebuilds. Otherwise only a
			// listed property that is not marked ignorable for undo triggers a rebuild.
			if (arg == null || VolumeSubscriptions.Contains(arg.PropertyName) &&
				!arg.IsSafeToIgnoreForUndo()) {
				RebuildConstituents();
			}
		}

		private void RebuildConstituents() {
			if (builder != null && Volume != null) {
				// The undo group makes all constituents created by the builder a single undoable
				// step.
				using (Volume.GetUndoGroupWrapper("rebuild constituents")) {
					builder.CreateConstituents();
				}
			}
		}

		public override void BeginEdit() {
			base.BeginEdit();
			CopyOrignalValueForUndo();
		}

		public override void CancelEdit() {
			base.CancelEdit();
			SetVolGuarantee(volGuarateeBeforeEditing);
			this.OnPropertyChanged("Name");
			this.OnPropertyChanged("Aggregate");
			RefreshProperties(null, null);
			// A new editor over the restored volume, announced the same way as in SetManualEditor.
			SizingEditor = new InfiniteVolumeManualSizingEditor(Volume, builder);
			this.OnPropertyChanged("ManualSizingEditor");
		}

		private void CopyOrignalValueForUndo()
		{
			volGuarateeBeforeEditing = Volume.GetVolumeGuaranteType();
		}

		private void SetVolGuarantee(String value)
		{
			// After this the "guarantee" key always exists, whether it was updated or added.
			if (Volume.Options.ContainsKey("guarantee"))
			{
				Volume.Options["guarantee"] = value;
			}
			else
			{
				Volume.Options.Add("guarantee", value);
			}
		}

		private Cluster GetBelongedCluster()
		{
			if (Volume.VServer == null)
				return null;
			return Volume.VServer.Cluster;
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
			// When the storage system collection itself changes, every storage system is
			// unsubscribed and then subscribed again. New systems get watched, and existing ones
			// keep a single subscription.
			if (e is NotifyCollectionChangedEventArgs && ReferenceEquals(sender, GetBelongedCluster()?.StorageSystems)) {
				foreach (var storageSystem in Volume.VServer.Cluster.StorageSystems) {
					PropertyChangedEventManager.RemoveListener(storageSystem, this, "BoundPlatformIfKnown");
					PropertyChangedEventManager.AddListener(storageSystem, this, "BoundPlatformIfKnown");
				}
			}
			// Returning true marks the event as handled for the weak event manager.
			if (e is NotifyCollectionChangedEventArgs ||
				e is PropertyChangedEventArgs && !((PropertyChangedEventArgs)e).IsSafeToIgnoreForUndo()) {
				this.OnPropertyChanged("Aggregates");
                InitialMaxDataConstituent();
			}
			return true;
		}

        /// <summary>
        /// Uses the smallest positive data constituent size among the vserver's nodes. For sizes
        /// 50, 0 and 30, the 0 is filtered out and the result is 30. With no such node, or no
        /// vserver or cluster, it falls back to 100. Each node's BoundPlatformIfKnown must be
        /// non-null.
        /// </summary>
        private void InitialMaxDataConstituent() {
            VServer vServer;
            vServer = Volume.VServer;
            var bestNodes = vServer == null || vServer.Cluster == null
                                ? Enumerable.Empty<Controller>()
                                : vServer.FindAllNodes()
                                    .Where(
                                        n => n.StorageSystem.BoundPlatformIfKnown.InfiniteVolumeDataConstituentSize_TB > 0);
            if (bestNodes.Count() > 0)
                MaxDataConsitituenTiB =
                    bestNodes.Min(n => n.StorageSystem.BoundPlatformIfKnown.InfiniteVolumeDataConstituentSize_TB);
            else
                MaxDataConsitituenTiB = 100;
        }
    }
}

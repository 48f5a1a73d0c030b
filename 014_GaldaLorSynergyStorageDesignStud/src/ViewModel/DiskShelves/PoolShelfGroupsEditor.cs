/*
 * Builds and exposes the disk shelf groups of one effective pool in a storage system. It takes the
 * system's drive containers whose effective pool matches, turns them into external, embedded and
 * third-party groups, and publishes them with the pool title, visibility and three per-pool
 * summaries. Rebuilds are deferred through an ActionTimer. The timer is started by changes to the
 * system's Shelves collection, by a group's large user change, and by changes to the mirroring
 * data read while computing visibility. Each rebuild replaces the whole list and re-announces
 * ShelfGroups and PoolVisibility.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
	[AutoNotifyPropertyChanged]
	public partial class PoolShelfGroupsEditor : IWeakEventListener
	{
		/// <summary>
		/// Shared signature of the three grouping methods, so a rebuild can run them in one pass.
		/// </summary>
		private delegate IEnumerable<ShelfGroup> ShelfGrouper(IEnumerable<ContainsDrives> driveContainers);

		/// <summary>
		/// Runs ReplaceShelfGroupsCollection each time it fires, so repeated Start calls lead to a
		/// deferred rebuild.
		/// </summary>
		private readonly ActionTimer timer;
		private readonly StorageSystem system;
		private readonly int effectivePool;
		private readonly PoolAggregateStatusSummary aggregateStatusSummary;
		private readonly PoolHybridAggregateStatusSummary hybridAggregateStatusSummary;
		private readonly PoolSupplyAndDemandSummary supplyAndDemandSummary;

		[CollectionWillAlwaysBeReplaced]
		[AlsoNotifyForDerivedProperties(new string[]
		{
			"PoolVisibility"
		})]
		public IEnumerable<ShelfGroup> ShelfGroups { get; private set; }

		public string PoolTitle
		{
			get
			{
				return this.GetTitleForEffectivePool(this.effectivePool);
			}
		}

		public Visibility PoolVisibility
		{
			get
			{
				return this.GetVisibilityGivenShelfGroupsAndDemand();
			}
		}

		public PoolAggregateStatusSummary AggregateStatusSummary
		{
			get
			{
				return this.aggregateStatusSummary;
			}
		}

		public PoolHybridAggregateStatusSummary HybridAggregateStatusSummary
		{
			get
			{
				return this.hybridAggregateStatusSummary;
			}
		}

		public PoolSupplyAndDemandSummary SupplyAndDemandSummary
		{
			get
			{
				return this.supplyAndDemandSummary;
			}
		}

		public bool SystemHasHybridAggregates
		{
			get
			{
				return this.system.HasHybridAggregates();
			}
		}

		public PoolShelfGroupsEditor(StorageSystem system, int effectivePool)
		{
			this.system = system;
			this.effectivePool = effectivePool;
			// Builds the first list synchronously, so ShelfGroups is filled before the listener
			// and timer exist.
			this.ReplaceShelfGroupsCollection();
			// A weak listener keeps the Shelves collection from holding this editor alive; every
			// change arrives at ReceiveWeakEvent.
			CollectionChangedEventManager.AddListener(this.system.Shelves, this);
			this.timer = new ActionTimer(10, new Action(this.ReplaceShelfGroupsCollection));
			this.aggregateStatusSummary = new PoolAggregateStatusSummary(system, effectivePool);
			this.hybridAggregateStatusSummary = new PoolHybridAggregateStatusSummary(system, effectivePool);
			this.supplyAndDemandSummary = new PoolSupplyAndDemandSummary(system, effectivePool);
		}

		private void ReplaceShelfGroupsCollection()
		{
			// Without a model the list is emptied and no change notices are raised.
			if (this.system.Model == null)
			{
				this.ShelfGroups = Enumerable.Empty<ShelfGroup>();
				return;
			}
			// A lazy query filtered by system identity and effective pool; each grouper enumerates
			// it again.
			IEnumerable<ContainsDrives> containers = this.system.Model.OfType<ContainsDrives>()
				.Where(c => c.StorageSystem == this.system)
				.Where(c => DeterminesEffectivePool.GetEffectivePool(c) == this.effectivePool);
			ShelfGrouper[] grouperFunctions = new ShelfGrouper[]
			{
				this.GetExternalGroups,
				this.GetEmbeddedGroups,
				this.GetThirdPartyGroups
			};
			// Results come in the order external, embedded, third-party. ToList fixes the group
			// instances, so the groups that get subscribed below are the same ones that are
			// exposed, rather than fresh objects from re-enumeration.
			this.ShelfGroups = grouperFunctions.SelectMany(grouper => grouper(containers)).ToList();
			this.OnPropertyChanged("ShelfGroups");
			this.OnPropertyChanged("PoolVisibility");
			this.SubscribeToLargeChangeEventOnShelfGroups();
		}

		private void SubscribeToLargeChangeEventOnShelfGroups()
		{
			foreach (ShelfGroup group in this.ShelfGroups)
			{
				// A large change in any group restarts the timer instead of rebuilding at once.
				group.UserMadeLargeChange += (s, e) => this.timer.Start();
			}
		}

		/// <summary>
		/// Non-embedded shelves are keyed by shelf name and drive part number. For example, three
		/// shelves of one model with part A and one with part B give two groups. Shelves without a
		/// known model share one name key.
		/// </summary>
		private IEnumerable<ShelfGroup> GetExternalGroups(IEnumerable<ContainsDrives> driveContainers)
		{
			return driveContainers.OfType<Shelf>()
				.Where(s => !s.IsEmbedded)
				.GroupBy(s => Tuple.Create(GetEffectiveShelfName(s), DeterminesEffectiveDriveModel.GetEffectiveDrivePartNumber(s)))
				.Select(group => new ExternalShelfGroup(this.system, group.Key.Item1, group.Key.Item2, this.effectivePool));
		}

		private static string GetEffectiveShelfName(Shelf shelf)
		{
			if (shelf.ShelfModelIfKnown != null)
			{
				return shelf.ShelfModelIfKnown.ShelfName;
			}
			return string.Empty;
		}

		private IEnumerable<ShelfGroup> GetEmbeddedGroups(IEnumerable<ContainsDrives> driveContainers)
		{
			// Yields at most one embedded group, however many embedded shelves match.
			EmbeddedShelfGroup embeddedGroup = driveContainers.OfType<Shelf>()
				.Where(s => s.IsEmbedded)
				.Select(g => new EmbeddedShelfGroup(this.system))
				.FirstOrDefault();
			if (embeddedGroup != null)
			{
				yield return embeddedGroup;
			}
		}

		private IEnumerable<ShelfGroup> GetThirdPartyGroups(IEnumerable<ContainsDrives> driveContainers)
		{
			// Makes one group per third-party drive set, with no merging.
			return driveContainers.OfType<ThirdPartyDriveSet>()
				.Select(driveSet => new ThirdPartyShelfGroup(driveSet));
		}

		private string GetTitleForEffectivePool(int pool)
		{
			switch (this.effectivePool)
			{
				// int.MinValue gives "Mixed". Values other than 0 and 1 fall to the default, so 2
				// gives "2".
				case int.MinValue:
					return "Mixed";
				case 0:
					return "Pool 0";
				case 1:
					return "Pool 1";
				default:
					return this.effectivePool.ToString();
			}
		}

		private Visibility GetVisibilityGivenShelfGroupsAndDemand()
		{
			TripWire tripWire = new TripWire();
			// ShelfGroups is read without the wire: each rebuild announces it, so wiring it would restart
			// the timer after every rebuild and rebuild forever; the rebuild re-notifies PoolVisibility.
			bool groupHasShelves = this.ShelfGroups.Any();
			bool systemIsMirrored = this.system.GetSyncMirrorLicenseStatus(tripWire);
			// Each read is wired to the trip wire. ToList forces every aggregate's flag to be read
			// and wired, instead of stopping at the first mirrored one.
			bool someAggregatesHaveMirrors = tripWire.GetValueAndWire(this.system, s => s.Controllers)
				.SelectMany(controller => tripWire.GetValueAndWire(controller, c => c.Aggregates))
				.Select(aggregate => tripWire.GetValueAndWire(aggregate, a => a.IsSyncMirrored))
				.Where(isMirrored => isMirrored)
				.ToList()
				.Any();
			// After arming, any change to a wired value starts the timer.
			tripWire.Arm(this.timer.Start);
			Trace.TraceInformation("groupHasShelves = {0}", groupHasShelves);
			Trace.TraceInformation("systemIsMirrored = {0}", systemIsMirrored);
			Trace.TraceInformation("someAggregatesHaveMirrors = {0}", someAggregatesHaveMirrors);
			// Only pools 0 and 1 can be shown for mirroring alone. A pool 2 with no groups stays
			// Hidden even when mirrored.
			bool showVolumesContainer = (this.effectivePool == 0 || this.effectivePool == 1) && (systemIsMirrored || someAggregatesHaveMirrors);
			if (groupHasShelves || showVolumesContainer)
			{
				return Visibility.Visible;
			}
			return Visibility.Hidden;
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Any change to the shelf collection schedules a rebuild; returning true marks the
			// event as handled.
			this.timer.Start();
			return true;
		}
	}
}

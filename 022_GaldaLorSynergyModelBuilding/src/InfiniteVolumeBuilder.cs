/*
 * Builds an infinite volume on a VServer and splits its provisioned size into constituent volumes:
 * a namespace constituent, namespace mirrors, and data constituents spread over the VServer's
 * nodes. BuildInfiniteVolume creates the volume object. CreateConstituents then deletes existing
 * constituents, checks that the size fits through DetermineVServerMaxInfiniteVolumeSize, and
 * creates the namespace constituents before the data constituents. Placement uses only aggregates
 * that are not dedicated root, ranked by FindBestAggregate in a way that depends on whether the
 * volume is guaranteed. The InfiniteVolume property is shared state that most methods read, so a
 * volume must be built or passed in before constituents are created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
	public class InfiniteVolumeBuilder
	{
		private readonly VServer vserver;
		/// <summary>
		/// Null after the VServer constructor until BuildInfiniteVolume runs; each build replaces
		/// it with a new object.
		/// </summary>
		public InfiniteVolume InfiniteVolume { get; private set; }

		public InfiniteVolumeBuilder(VServer vserver)
		{
			this.vserver = vserver;
		}

		/// <summary>
		/// The VServer is taken from the given volume, so constituents are placed on the same
		/// VServer as that volume.
		/// </summary>
		public InfiniteVolumeBuilder(InfiniteVolume infiniteVolume)
		{
			this.InfiniteVolume = infiniteVolume;
			vserver = infiniteVolume.VServer;
		}

		/// <summary>
		/// A null namespaceAggr is resolved later by DetermineAggrsForNamespaceConstituent to the
		/// top-ranked usable aggregate. Returns this so calls can be chained.
		/// </summary>
		public InfiniteVolumeBuilder BuildInfiniteVolume(TiB size, Aggregate namespaceAggr, string name = "InfiniteVol0")
		{
			this.InfiniteVolume = new InfiniteVolume
			{
				VServer = vserver,
				Type = Volume.VolumeType.InfiniVol,
				ProvisionedSize_Bytes = (long) size.ToByte(),
				Name = name,
				SnapReserve_Pct = 5,
				SecurityStyle = "unified",
				JunctionPath = "/NS",
				NamespaceAggregate = namespaceAggr
			};

			// The result of CreateConstituents is discarded, so a volume that is too large is
			// still returned, but with no constituents.
			if (GetUsableAggregates(vserver).Count() > 0) CreateConstituents();

			return this;
		}

/// <summary>
/// Every capacity and placement decision in this class goes through this filter, so root-dedicated
/// aggregates never receive constituents.
/// </summary>
private static IEnumerable<Aggregate> GetUsableAggregates(VServer vserver) => vserver.GetVServerAggregateList().Where(a => !a.IsDedicatedRoot);

		public InfiniteVolumeBuilder BuildInfiniteVolume(TiB size, string name = "InfiniteVol0")
		{
			return BuildInfiniteVolume(size, null, name);
		}

		/// <summary>
		/// ToList collects the matches before any of them is deleted.
		/// </summary>
		public void ClearConstituents()
		{
			if (InfiniteVolume != null)
				this.InfiniteVolume.Model.OfType<Volume>().Where(v => v.InfiniVol == this.InfiniteVolume)
					.ToList()
					.ForEach(v => v.Delete());
		}

		/// <summary>
		/// Existing constituents are cleared before the size checks, so a false result leaves the
		/// volume with none.
		/// </summary>
		public bool CreateConstituents()
		{
			ClearConstituents();

			if (this.InfiniteVolume.ProvisionedSize_Bytes <= 0)
				return false;

			if (CanCreateConstituents(this.InfiniteVolume.NamespaceAggregate))
			{
				// Namespace constituents come first because the data share per node is what
				// remains after every namespace copy is subtracted.
				CreateNamespaceConstituents(InfiniteVolume.NamespaceAggregate);
				CreateDataConstituents();
				return true;
			}
			else return false;
		}

		/// <summary>
		/// Each node receives the same byte share, cut into pieces no larger than the node's data
		/// constituent limit or the chosen aggregate's free capacity. Indexes run across all nodes,
		/// starting at 1. Example: a 25 TiB share with a 10 TiB limit and enough free space gives
		/// 10, 10 and 5 TiB. A remainder under 1 TiB is raised to 1 TiB, which drives sizeNeeded
		/// below zero and ends the loop.
		/// </summary>
		private void CreateDataConstituents()
		{
			var totalSizeNeededOnNode = DetermineTotalDataConstituenSizePerNode();
			var i = 1;
			var minSize = new TiB(MinDcSizeTiB).ToByte();
			foreach (var node in vserver.FindAllNodes())
			{
				var maxSize = new TiB(DetermineMaxDataConstituentSizeOnNode(node)).ToByte();

				// A node whose platform limit is zero gets no data constituents, and its share is
				// not moved to the other nodes.
				if (maxSize == 0) continue;
				decimal sizeNeeded = totalSizeNeededOnNode;
				while (sizeNeeded > 0)
				{
					var aggr = FindBestAggregateInNode(node);
					var freeCapacity =
						Math.Floor(aggr.DetermineAggregateFreeUsableCapacity(InfiniteVolume.IsVolumeGuaranteed())
							.ToByte());
					// When the best aggregate has no free space left, the rest of this node's
					// share stays unplaced.
					if (freeCapacity <= 0)
						break;
					var size = Math.Min(Math.Min(sizeNeeded, maxSize), freeCapacity);
					if (size < minSize)
						size = minSize;
					CreateConstituent(aggr, (long) size, i, ConstituentRoleType.Data);
					sizeNeeded -= size;
					i++;
				}
			}
		}

		/// <summary>
		/// The primary constituent gets index 0 and the mirrors get 1, 2 and so on. Every copy has
		/// the same size.
		/// </summary>
		private void CreateNamespaceConstituents(Aggregate namespaceAggr)
		{
			var namespaceAggrs = DetermineAggrsForNamespaceConstituent(namespaceAggr, InfiniteVolume.IsVolumeGuaranteed());
			var namespaceConstituentSize = DetermineNamespaceConstituenSize();
			CreateConstituent(namespaceAggrs.Item1, (long) namespaceConstituentSize.ToByte(), 0, ConstituentRoleType.Namespace);
			var i = 1;
			foreach (var aggr in namespaceAggrs.Item2)
			{
				CreateConstituent(aggr, (long) namespaceConstituentSize.ToByte(), i, ConstituentRoleType.NameSpaceMirror);
				i++;
			}
		}

		private void CreateConstituent(Aggregate aggr, long size, int idx, ConstituentRoleType role)
		{
			var vol = new Volume
			{
				VServer = InfiniteVolume.VServer,
				ConstituentRole = role,
				InfiniVol = this.InfiniteVolume,
				ProvisionedSize_Bytes = size,
				Aggregate = aggr,
				SecurityStyle = "unified",
				SnapReserve_Pct = 5,
				Name = DetermineConstituenName(role, idx)
			};

			// Copies the infinite volume's guarantee option, if one is set, so the constituents
			// use the same space guarantee.
			if (this.InfiniteVolume.Options != null && this.InfiniteVolume.Options.ContainsKey("guarantee"))
				vol.Options["guarantee"] = this.InfiniteVolume.Options["guarantee"];
		}

		/// <summary>
		/// For a volume named InfiniteVol0: data index 3 gives InfiniteVol0_1024_data0003, the
		/// namespace constituent gives InfiniteVol0_ns, and mirror 1 gives
		/// InfiniteVol0_ns_mirror0001. Any other role gives an empty string.
		/// </summary>
		private string DetermineConstituenName(ConstituentRoleType role, int idx)
		{
			if (role == ConstituentRoleType.Data)
				return string.Format("{0}_1024_data{1:D4}", this.InfiniteVolume.Name, idx);
			if (role == ConstituentRoleType.Namespace)
				return string.Format("{0}_ns", this.InfiniteVolume.Name);
			if (role == ConstituentRoleType.NameSpaceMirror)
				return string.Format("{0}_ns_mirror{1:D4}", this.InfiniteVolume.Name, idx);
			return string.Empty;
		}

		private Tuple<Aggregate, IEnumerable<Aggregate>> DetermineAggrsForNamespaceConstituent(Aggregate namespaceAggr,
			bool isGuaranteed)
		{
			// Sorts ascending by free capacity, then by drive capacity, so LastOrDefault returns
			// the aggregate with the most room.
			var sortedAggrs =
				GetUsableAggregates(vserver)
					.OrderBy(a => a.DetermineAggregateFreeUsableCapacity(isGuaranteed).Value)
					.ThenBy(a => a.DetermineUsableCapacityFromDataDrives().Value);
			if (namespaceAggr == null)
				namespaceAggr = sortedAggrs.LastOrDefault();
			var possibleAggrs = new List<Aggregate>();
			// With snapdiff, each other node gets one mirror on its best aggregate. Without
			// snapdiff, a single mirror goes on the largest aggregate of another controller, or
			// none if no other controller has one.
			if (this.InfiniteVolume != null && this.InfiniteVolume.EnableSnapdiff)
			{
				foreach (
					var node in
						vserver.FindAllNodes().Where(c => c != namespaceAggr.Controller))
				{
					var aggr = FindBestAggregateInNode(node);
					if (aggr != null)
						possibleAggrs.Add(aggr);
				}
			}
			else
			{
				var aggr = sortedAggrs.Where(a => a.Controller != namespaceAggr.Controller).LastOrDefault();
				if (aggr != null)
					possibleAggrs.Add(aggr);
			}
			return new Tuple<Aggregate, IEnumerable<Aggregate>>(namespaceAggr, possibleAggrs);
		}

		private Aggregate FindBestAggregateInNode(Controller node)
		{
			var aggrlist = GetUsableAggregates(vserver).Where(a => a.Controller == node);
			return FindBestAggregate(aggrlist);
		}

		/// <summary>
		/// A guaranteed volume takes the aggregate with the most free usable capacity. Otherwise
		/// the aggregate with the lowest overcommitment ratio wins, and larger drive capacity
		/// breaks ties. Returns null for an empty list.
		/// </summary>
		private Aggregate FindBestAggregate(IEnumerable<Aggregate> aggrlist)
		{
			var isGuaranteed = this.InfiniteVolume.IsVolumeGuaranteed();
			if (isGuaranteed)
				return aggrlist.OrderBy(a => a.DetermineAggregateFreeUsableCapacity(isGuaranteed).Value)
					.ThenBy(a => a.DetermineUsableCapacityFromDataDrives().Value).LastOrDefault();
			return aggrlist.OrderBy(a => a.GetAggrOvercommitmentRatio())
				.ThenByDescending(a => a.DetermineUsableCapacityFromDataDrives().Value).FirstOrDefault();
		}

		/// <summary>
		///     Determine the namespace constituent size (in TiB)
		/// </summary>
		/// <returns>
		///     The namespace constituent size
		/// </returns>
		private TiB DetermineNamespaceConstituenSize()
		{
			var tib = new decimal(10);
			if (InfiniteVolume != null)
			{
				var infVolSize = (TiB) KiB.ByteValueToKiB(this.InfiniteVolume.ProvisionedSize_Bytes);
				var numNS = DetermineNumberOfNS(this.InfiniteVolume.EnableSnapdiff);
				// ReSharper disable once RedundantCast
				tib = (decimal) 0.25*infVolSize.Value/numNS;
			}
			// ReSharper disable once RedundantCast
			var maxSize = this.InfiniteVolume != null && this.InfiniteVolume.MaxNamespaceConstituentSize > 0
				? this.InfiniteVolume.MaxNamespaceConstituentSize
				: (decimal) 10;
			return new TiB(Math.Max((decimal) MinNsSizeTiB, Math.Min(tib, maxSize)));
		}

		/// <summary>
		///     Determine the Data constituent size (in Bytes)
		/// </summary>
		/// <returns>
		///     The data constituent size
		/// </returns>
		private decimal DetermineTotalDataConstituenSizePerNode()
		{
			var volSize = this.InfiniteVolume.ProvisionedSize_Bytes;
			var nsConstituentCount = DetermineNumberOfNS(this.InfiniteVolume.EnableSnapdiff);

			// Example: 100 TiB minus 2 namespace copies of 10 TiB leaves 80 TiB, which over 4
			// nodes is 20 TiB per node.
			var dataSize = volSize - (DetermineNamespaceConstituenSize()*nsConstituentCount).ToByte();
			var nodeCount = vserver.FindAllNodes().Count();
			if (nodeCount <= 0)
				return 0;
			// ReSharper disable once RedundantCast
			return (decimal) dataSize/nodeCount;
		}

		/// <summary>
		///     Determines whether the constituents fit when the namespace constituent goes into <paramref name="namespaceAggr" />.
		/// </summary>
		private bool CanCreateConstituents(Aggregate namespaceAggr)
		{
			if (this.vserver.FindAllNodes().Count() == 0)
				return false;
			var nsConstituentSize = DetermineNamespaceConstituenSize();
			var maxVolumeSize = DetermineVServerMaxInfiniteVolumeSize(namespaceAggr,
				this.InfiniteVolume.IsVolumeGuaranteed());
			return this.InfiniteVolume.ProvisionedSize_Bytes <= maxVolumeSize.ToByte();
		}

		private decimal DetermineMaxDataConstituentSizeOnNode(Controller node)
		{
			var size = node.StorageSystem.BoundPlatformIfKnown.InfiniteVolumeDataConstituentSize_TB;
			// A platform limit of zero means the node takes no data constituents. The volume's own
			// MaxDataConstituentSize can only lower the platform limit, never raise it.
			if (size == 0) return 0;
			if (this.InfiniteVolume.MaxDataConstituentSize > 0)
				return Math.Min(this.InfiniteVolume.MaxDataConstituentSize, size);

			return size;
		}

		/// <summary>
		/// The smallest per-node free capacity, after subtracting the namespace copy on nodes that
		/// hold one, times the node count, plus every namespace copy. The per-node figure starts at
		/// a 20480 TiB ceiling. Example: free space of 30, 40 and 50 TiB, with 10 TiB copies on the
		/// first two nodes, gives 20, 30 and 50, so the result is 20*3 + 2*10 = 80 TiB.
		/// </summary>
		public TiB DetermineVServerMaxInfiniteVolumeSize(Aggregate namespaceAggr, bool isGuaranteed = true)
		{
			var nodes = vserver.FindAllNodes();
			// Returns zero when there are no nodes or when any node reports a zero maximum data
			// constituent size.
			if (nodes.Count() == 0 || nodes.Where(n => n.GetMaxDataConstituentSize() == 0).Any())
				return new TiB(0);
			var nsConstituentSize = DetermineNamespaceConstituenSize();
			var min = new decimal(20971520) / 1024;

			var x = this.DetermineAggrsForNamespaceConstituent(namespaceAggr, isGuaranteed);
			var namespaceMirrorAggrs = x.Item2;
			namespaceAggr = x.Item1;
			foreach (var node in nodes)
			{
				var freeAssignedCapacityOnNode = DetermineVServerAssignedFreeCapacityOnNode(node, isGuaranteed);
				if (namespaceAggr.Controller == node
					|| namespaceMirrorAggrs.Where(a => a.Controller == node).Any())
					freeAssignedCapacityOnNode -= nsConstituentSize;

				if (freeAssignedCapacityOnNode.Value < min)
					min = freeAssignedCapacityOnNode.Value;
			}
			if (min <= 0)
				return new TiB(0);
			return new TiB(min*nodes.Count() + (namespaceMirrorAggrs.Count() + 1)*nsConstituentSize.Value);
		}

		private TiB DetermineVServerAssignedFreeCapacityOnNode(Controller node, bool isGuaranteed = true)
		{
			decimal size = GetUsableAggregates(vserver).Where(a => a.Controller == node)
				.Sum(a => this.DetermineAggrCapacityForThis(a, isGuaranteed).Value);
			// The sum is in GiB and is converted to TiB here.
			return (TiB) new GiB(size);
		}

		private GiB DetermineAggrCapacityForThis(Aggregate aggr, bool isGuaranteed = true)
		{
			// Uses 91% of the data-drive capacity, minus what other volumes consume. This volume's
			// own constituents are left out, so rebuilding it does not count its old constituents
			// against itself.
			var size = aggr.DetermineUsableCapacityFromDataDrives()*(decimal) 0.91;
			var usedSize = aggr.Volumes.Count == 0
				? 0
				: decimal.ToInt64(aggr.Volumes.Where(v => v.InfiniVol != this.InfiniteVolume)
					.Sum(v => v.GetVolumeConsumedSize()));
			var headRoom = isGuaranteed ? 0.9895m : 100m;
			return (size - (GiB) KiB.ByteValueToKiB(usedSize))*headRoom;
		}

		/// <summary>
		/// Without snapdiff there are two namespace copies, a primary and one mirror, except on a
		/// single node. With snapdiff there is one copy per node.
		/// </summary>
		private int DetermineNumberOfNS(bool snapDiffEnabled)
		{
			var numNodes = vserver.FindAllNodes().Count();
			if (!snapDiffEnabled && numNodes != 1)
				return 2;
			return numNodes;
		}

		/// <summary>
		/// The smallest namespace constituent size allowed, in TiB. The data constituent minimum of
		/// 1 TiB means a small remainder still produces a full 1 TiB constituent.
		/// </summary>
		private const decimal MinNsSizeTiB = 0.00025m;
		private const decimal MinDcSizeTiB = 1m;
	}
}

/*
 * Sizes a site whose storage pools may each need more than one storage system. For each pool it
 * estimates a system count from the drive total and the model's drive limit. It then tries slice
 * counts upward from just below that estimate, building one single-system solution per slice over
 * a freshly made site that holds an equal share of the pool's requirements. The first slice count
 * whose slices all solve is kept. Each pool's slice solutions are then merged into one
 * GenericPoolHardware by summing system, drive and shelf counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
	public class GaldaLorMultipleSystemSolutionDetails : IGaldaLorSiteSolutionDetails
	{
		/// <summary>
		/// Filled only by MergeSinglePoolSitesIntoSelf, with one entry per pool of the site.
		/// </summary>
		Dictionary<StoragePool, GenericPoolHardware> poolToSolutionMap;
		GetsModelHint modelHinter;
		
		public GaldaLorMultipleSystemSolutionDetails(Site site, GetsModelHint modelHinter, SingleSiteSolutionFactoryDelegate singleSiteSolutionFactory)
		{
			this.Site = site;
			this.modelHinter = modelHinter;
			// Site and modelHinter must already be set, because slice estimation queries the
			// hinter with this.Site; the factory is stored afterwards and building does not use
			// it.
			BuildSolutionWithOneOrMoreSystemsPerPool(site);
			SingleSiteSolutionFactory = singleSiteSolutionFactory;
		}

		public GaldaLorMultipleSystemSolutionDetails(Site site, GetsModelHint modelHinter)
			: this(site, modelHinter, DefaultSingleSiteSolutionFactory)
		{
		}

		public SingleSiteSolutionFactoryDelegate SingleSiteSolutionFactory { get; private set; }

		public Site Site { get; internal set; }

		public BoundPlatformOSRow PlatformHint { get; set; }

		public StorageSystemInformation SiteSharedStorageSystemInformation { get; private set; }

		public ReadOnlyCollection<IPoolHardware> PoolHardware
		{
			get
			{
				// Copies the map's values into a new list on each call, so callers get a snapshot
				// of the pool hardware objects.
				List<IPoolHardware> poolList = new List<IPoolHardware>();
				foreach (IPoolHardware spg in this.poolToSolutionMap.Values)
				{
					poolList.Add(spg);
				}

				return new ReadOnlyCollection<IPoolHardware>(poolList);
			}
		}

		public static GaldaLorSingleSystemSolutionDetails DefaultSingleSiteSolutionFactory(Site singlePoolSite, GetsModelHint modelHinter)
		{
			return new GaldaLorSingleSystemSolutionDetails(singlePoolSite, modelHinter);
		}

		private void BuildSolutionWithOneOrMoreSystemsPerPool(Site site)
		{
			AutomaticDictionary<StoragePool, List<IGaldaLorSiteSolutionDetails>> poolToPerSliceSolutions = new AutomaticDictionary<StoragePool, List<IGaldaLorSiteSolutionDetails>>();
			foreach (StoragePool pool in site.StoragePools)
			{
				IEnumerable<IGaldaLorSiteSolutionDetails> slicedPoolSolutions = BuildSlicedPoolSolutions(pool);
				// Each pool is indexed before it was ever added, so the AutomaticDictionary must
				// hand back a list on first access for AddRange to extend.
				poolToPerSliceSolutions[pool].AddRange(slicedPoolSolutions);
			}

			MergeSinglePoolSitesIntoSelf(poolToPerSliceSolutions);
		}

		private IEnumerable<IGaldaLorSiteSolutionDetails> BuildSlicedPoolSolutions(StoragePool pool)
		{
		    List<IGaldaLorSiteSolutionDetails> solutions = new List<IGaldaLorSiteSolutionDetails>();

			int slicesForAssumption = EstimateSliceCount(pool);
			// Starts one below the estimate in case fewer systems suffice, but never below one; an
			// estimate of 3 tries 2, 3, 4 and so on up to 243.
			int minSlicesPossible = (slicesForAssumption <= 1) ? 1 : slicesForAssumption - 1;
			int maxPossibleSliceCount = slicesForAssumption + 240; // 240 is an arbitrary number, won't take more than 240 PVs to slice?  ever? possibly?

			bool solved = false;
			for (int slices = minSlicesPossible; (!solved) && slices < maxPossibleSliceCount + 1; ++slices)
			{
				try
				{
					// Every slice of one attempt gets its own dedicated site carrying the pool's
					// requirements divided by the slice count.
					for (int i = 0; i < slices; ++i)
					{
						Site sliceSite = MakeDedicatedSiteForPool(pool, slices);
						GaldaLorSingleSystemSolutionDetails singleGaldaLor = new GaldaLorSingleSystemSolutionDetails(sliceSite, this.modelHinter, pool);
						solutions.Add(singleGaldaLor);
					}

					solved = true;
				}
				catch (SiteHardwareDeterminationException)
				{
					solutions.Clear();
				}
			}

			if(!solved)
			{
				// Reached only when every slice count up to the estimate plus 240 failed.
				throw new SiteHardwareDeterminationException("Couldn't slice properly.");
			}

			return solutions;
		}

		private int EstimateSliceCount(StoragePool pool)
		{
			// Prefers the hinted model, otherwise the one from BiggestVersionedModel, which is the
			// qualifying model with the highest MaxDriveCount.
			BoundPlatformOSRow estimatingModel = GetDetailsFromModelHint();

			// preferrably, model-hinted

			// else, biggest model available
			if (estimatingModel == null)
			{
				estimatingModel = AssortedHardwareCalculations.BiggestVersionedModel();
			}

			// Passes the requested shelf class and 0 drives per shelf, so with an unspecified
			// shelf no slot-count filter applies.
			var driveTypeToVitals = new DriveVitalsByType(estimatingModel, GetRequestedShelfFromModelHint(), 0);

			// The live-drive total for the whole pool is divided by the model's MaxDriveCount
			// through Util.CeilInt to estimate how many systems are needed.
			return Util.CeilInt(AssortedHardwareCalculations.FewestLiveDrivesSatisfyingPoolRequirements(pool, driveTypeToVitals, estimatingModel).DriveCountSummary.TotalCount, estimatingModel.MaxDriveCount);
		}

		private BoundPlatformOSRow GetDetailsFromModelHint()
		{
			// The hinter is asked with this site and a null second argument; a versioned platform
			// in the answer wins over a requested model.
			PlatformModelRequest response = this.modelHinter(this.Site, null);

			if (response == null)
			{
				return null;
			}

			if (response.VersionedPlatform != null)
			{
				return response.VersionedPlatform;
			}

			if (response.RequestedModel != null)
			{
				// For a requested model without a versioned platform, the binding with the
				// greatest Version is used; a model with no bindings yields null.
				IOrderedEnumerable<BoundPlatformOSRow> bindingsGreatestFirst = response.RequestedModel.GetBoundPlatformOSRows().OrderByDescending(bp => bp.Version);
				return bindingsGreatestFirst.FirstOrDefault();
			}

			return null;
		}

		private ShelfClass GetRequestedShelfFromModelHint()
		{
			PlatformModelRequest response = this.modelHinter(this.Site, null);
			if (response != null)
			{
				return response.ShelfClass;
			}
			// A null hint answer means no shelf class was asked for.
			return ShelfClass.Unspecified;
		}

		private void MergeSinglePoolSitesIntoSelf(AutomaticDictionary<StoragePool, List<IGaldaLorSiteSolutionDetails>> poolSolutions)
		{
			// Each pool in this solution carries its own system information, so no site-wide
			// storage system is reported.
			this.SiteSharedStorageSystemInformation = null;

			var poolToSolution = new Dictionary<StoragePool, GenericPoolHardware>();
			foreach (StoragePool sourcepool in poolSolutions.Keys)
			{
				GenericPoolHardware merged = null;
				// The first slice seeds the merged hardware and each later slice's counts are
				// added into it, so slice order only decides which slice's objects become the
				// target.
				foreach (IGaldaLorSiteSolutionDetails sourceSolution in poolSolutions[sourcepool])
				{
					if (merged == null)
					{
						merged = ExtractPoolHardwareFromSinglePoolSiteSolution(sourceSolution);
					}
					else
					{
						UpdatePoolHardwareFromSinglePoolSiteSolution(merged, sourceSolution);
					}
				}

				// A pool whose list held no solutions maps to null here.
				poolToSolution[sourcepool] = merged;
			}

			this.poolToSolutionMap = poolToSolution;
		}

		private Site MakeDedicatedSiteForPool(StoragePool pool, int slicedBy)
		{
			// The new site shares only the basis with the pool's site and holds just one pool with
			// the same RAID and drive type.
			Site slicedSiteForPool = new Site(pool.Site.Basis);

			StoragePool slicedPool = slicedSiteForPool.AddNewStoragePool(pool.RaidType, pool.DriveType);

			foreach (DerivedMediaRequirement requirement in pool.DerivedMediaRequirements)
			{
				// Only requirements that accept the new pool are copied; with more than one slice
				// each is replaced by its SlicedBy share.
				if (requirement.PoolMatchesMyExpectations(slicedPool))
				{
					if (slicedBy > 1)
					{
						slicedPool.Add(requirement.SlicedBy(slicedBy));
					}
					else
					{
						slicedPool.Add(requirement);
					}
				}
			}

			return slicedSiteForPool;
		}

		private GenericPoolHardware ExtractPoolHardwareFromSinglePoolSiteSolution(IGaldaLorSiteSolutionDetails poolDedicatedSiteSolution)
		{
			// Each slice site holds one pool, so exactly one pool hardware entry is expected; more
			// than one throws.
			if (poolDedicatedSiteSolution.PoolHardware.Count > 1)
			{
				// if this assumption is way wrong, in the future this would properly append hardware
				// and calculations would merge effectively
				throw new NotImplementedException();
			}

			IPoolHardware slicedPoolHardware = poolDedicatedSiteSolution.PoolHardware[0];

			return new GenericPoolHardware(slicedPoolHardware.StoragePool) 
			{ 
				DriveInformation = slicedPoolHardware.DriveInformation,  
				ShelfInformation = slicedPoolHardware.ShelfInformation,
				PoolDedicatedStorageSystemInformation = poolDedicatedSiteSolution.SiteSharedStorageSystemInformation
			};
		}

		private void UpdatePoolHardwareFromSinglePoolSiteSolution(GenericPoolHardware poolHardware, IGaldaLorSiteSolutionDetails poolDedicatedSiteSolution)
		{
			if (poolDedicatedSiteSolution.PoolHardware.Count > 1)
			{
				// if this assumption is way wrong, in the future this would properly append hardware
				// and calculations would merge effectively
				throw new NotImplementedException();
			}

			// Slices are merged only when they use the same model name, and their system counts
			// then add up.
			ConsolidateStorageSystemInformation(poolHardware.PoolDedicatedStorageSystemInformation, poolDedicatedSiteSolution.SiteSharedStorageSystemInformation);

			IPoolHardware slicedPoolHardware = poolDedicatedSiteSolution.PoolHardware[0];
			ConsolidateDriveInformation(poolHardware.DriveInformation, slicedPoolHardware.DriveInformation);
			ConsolidateShelfInformation(poolHardware.ShelfInformation, slicedPoolHardware.ShelfInformation);
		}

		/// <summary>
		/// Example: two slices on the same drive, each with 20 data and 4 parity drives, merge into
		/// 40 data and 8 parity, and their policy spares add likewise.
		/// </summary>
		private void ConsolidateDriveInformation(DriveInformation target, DriveInformation source)
		{
			if (!source.DriveCapacitySummary.Equals(target.DriveCapacitySummary))
			{
				throw new NotImplementedException();
			}

			target.DriveCountSummary.SetDataAndParityCounts(
				target.DriveCountSummary.DataCount + source.DriveCountSummary.DataCount,
				target.DriveCountSummary.ParityCount + source.DriveCountSummary.ParityCount);

			target.DriveCountSummary.PolicyBasedSpareCount += source.DriveCountSummary.PolicyBasedSpareCount;
		}

		private void ConsolidateShelfInformation(DriveAndShelfInformation target, DriveAndShelfInformation source)
		{
			// Shelves are merged only when the drive capacity summaries agree, and then the
			// external shelf counts are summed.
			if (!source.DriveCapacitySummary.Equals(target.DriveCapacitySummary))
			{
				throw new NotImplementedException();
			}

			target.ShelfInformation.ExternalShelfCount = target.ShelfInformation.ExternalShelfCount + source.ShelfInformation.ExternalShelfCount;
		}

		private void ConsolidateStorageSystemInformation(StorageSystemInformation target, StorageSystemInformation source)
		{
			if (!source.ModelName.Equals(target.ModelName))
			{
				throw new NotImplementedException();
			}

			target.TotalCount = target.TotalCount + source.TotalCount;
		}
	}
}

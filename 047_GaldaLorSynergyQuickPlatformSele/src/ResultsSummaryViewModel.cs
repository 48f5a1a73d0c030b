/*
 * Presents a sizing summary: disk counts, shelves and ports, and requested, needed and provided
 * capacity in both TiB and TB. It holds no result data itself. Every getter pulls a newly built
 * snapshot from the gatherer given to BindEvents, so BindEvents must run before the disk, shelf
 * and capacity getters are read, because they dereference Results directly. When the gatherer
 * announces "Inputs" or "Outputs", the matching group of property names is raised so bindings
 * re-read them. A units index chooses which of two capacity panels sits on top by z-index.
 */
using System.ComponentModel;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
	public class ResultsSummaryViewModel : PropertyNotifier
	{
		private const int base2Index = 0;
		private const int base10Index = 1;
		private const int zVisible = 99;
		private const int zHidden = 0;
		private IGatheredEverything gatherer;
		private int selectedResultsUnitsIndex;
		private string selectedResultsUnits;
		private int capacityZIndexTiB;
		private int capacityZIndexTB;

		/// <summary>
		/// Initial units follow the unit-base setting: exactly "base2" selects TiB at index 0 with
		/// its panel on top; any other value, null included, selects TB at index 1.
		/// </summary>
		public ResultsSummaryViewModel()
		{
			if ("base2".Equals(SynergySettings.Instance.GetUnitBase()))
			{
				selectedResultsUnitsIndex = base2Index;
				selectedResultsUnits = "TiB";
				capacityZIndexTiB = zVisible;
				capacityZIndexTB = zHidden;
			}
			else
			{
				selectedResultsUnitsIndex = base10Index;
				selectedResultsUnits = "TB";
				capacityZIndexTiB = zHidden;
				capacityZIndexTB = zVisible;
			}
		}

		public UserInputsAndSelectionsWeNeedToSave Inputs { get { return gatherer == null ? null : gatherer.Inputs; } }

		public ResultsWeNeedToPresent Results { get { return gatherer == null ? null : gatherer.Results; } }

		/// <summary>
		/// Disk counts fall back to 0 while no consumption has been computed.
		/// </summary>
		public int DataDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.DataCount; } }

		public int ParityDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.ParityCount; } }

		public int PolicySpareDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.PolicyBasedSpareCount; } }

		public int SpareDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.ShelfRoundingSpareCount; } }

		public int DedicatedDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.DedicatedCount; } }

		public int MirrorDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.MirrorCount; } }

		public int TotalDisks { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedDisks.TotalCount; } }

		public int MarketingTB { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedRawTB; } }

		/// <summary>
		/// Each TB variant converts the TiB figure through the TB cast before unwrapping, so every
		/// pair shows one amount in two units.
		/// </summary>
		public decimal RequestedNASTiB { get { return ((WrappedDecimal)CalculateNASRequirement()).Value; } }

		public decimal RequestedNASTB { get { return ((WrappedDecimal)(TB)CalculateNASRequirement()).Value; } }

		public decimal RequestedSANTiB { get { return ((WrappedDecimal)CalculateSANRequirement()).Value; } }

		public decimal RequestedSANTB { get { return ((WrappedDecimal)(TB)CalculateSANRequirement()).Value; } }

		public decimal RequestedTiB { get { return RequestedNASTiB + RequestedSANTiB; } }

		public decimal RequestedTB { get { return RequestedNASTB + RequestedSANTB; } }

		/// <summary>
		/// The SAN share is the total size times SANProportion, e.g. 10 TiB at 0.3 gives 3 TiB. A
		/// null anywhere along the Inputs chain is caught and gives 0.
		/// </summary>
		private TiB CalculateSANRequirement()
		{
			try
			{
				return (TiB)(decimal)Inputs.StorageRequirementSelections.TotalDataSize * (decimal)Inputs.StorageRequirementSelections.SANProportion;
			}
			catch (System.NullReferenceException)
			{
				return (TiB)0m;
			}
		}

		/// <summary>
		/// NAS is the remainder, total minus SAN, e.g. 10 − 3 = 7 TiB, so RequestedTiB adds back up
		/// to the requested total.
		/// </summary>
		private TiB CalculateNASRequirement()
		{
			try
			{
				return (TiB)(decimal)Inputs.StorageRequirementSelections.TotalDataSize - CalculateSANRequirement();
			}
			catch (System.NullReferenceException)
			{
				return (TiB)0m;
			}
		}

		public decimal SANYieldNeededTiB { get { return ((WrappedDecimal)Results.SANPoolRequirement).Value; } }
		public decimal SANYieldNeededTB { get { return ((WrappedDecimal)(TB)Results.SANPoolRequirement).Value; } }

		public decimal NASYieldNeededTiB { get { return ((WrappedDecimal)Results.NASPoolRequirement).Value; } }
		public decimal NASYieldNeededTB { get { return ((WrappedDecimal)(TB)Results.NASPoolRequirement).Value; } }

		public decimal YieldNeededTiB { get { return SANYieldNeededTiB + NASYieldNeededTiB; } }
		public decimal YieldNeededTB { get { return SANYieldNeededTB + NASYieldNeededTB; } }

		/// <summary>
		/// Data disks times the per-disk yield left after RAID overheads on the drive's right-sized
		/// capacity, computed in GiB and converted to TiB. A missing drive summary or consumption
		/// is caught and reported as 0.
		/// </summary>
		public decimal YieldProvidedTiB
		{
			get
			{
				try
				{
					TiB value = (TiB)CalculateEstimatedCapacity(Results.DriveSummaryInformation, Results.Consumption.ConsumedDisks.DataCount);
					return ((WrappedDecimal)value).Value;
				}
				catch (System.NullReferenceException)
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Turns the TiB decimal back into a TiB value so it can be cast to TB.
		/// </summary>
		public decimal YieldProvidedTB { get { return (decimal)(WrappedDecimal)(TB)(TiB)YieldProvidedTiB; } }

		private GiB CalculateEstimatedCapacity(DriveSummary driveSummary, int dataCount)
		{
			// A zero or negative data-disk count returns 0 before driveSummary is read, so a null
			// summary is not dereferenced in that case.
			if (dataCount <= 0)
			{
				return (GiB)0m;
			}
			return PerformsRAIDCalculations.PerDiskYieldAfterOverheads(driveSummary.RightSizedCapacity) * (decimal)dataCount;
		}

		/// <summary>
		/// Empty string while no model is selected.
		/// </summary>
		public string PlatformModel { get { return Inputs.SelectedModel == null ? string.Empty : Inputs.SelectedModel.ModelNumber; } }

		public int InternalDiskCount { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedShelvesAndPorts.InternalDiskCount; } }

		public int DiskShelfCount { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedShelvesAndPorts.ExternalShelfCount; } }

		public int StackCount { get { return Results.Consumption == null ? 0 : Results.Consumption.ConsumedShelvesAndPorts.ExternalStackCount; } }

		public int FCPortCount { get { return GetPortCount(ShelfConnectionType.FC); } }

		public int SASPortCount { get { return GetPortCount(ShelfConnectionType.SAS); } }

		/// <summary>
		/// Counts come from the consumed-ports dictionary; a connection type with no entry counts
		/// as 0.
		/// </summary>
		private int GetPortCount(ShelfConnectionType port)
		{
			if (Results.Consumption == null)
			{
				return 0;
			}
			var dictionary = Results.Consumption.ConsumedShelvesAndPorts.PortsConsumed;
			if (dictionary.ContainsKey(port))
			{
				return dictionary[port];
			}
			return 0;
		}

		public bool InternalDisksVisibility { get { return false; } }

		public int CapacityZIndexTiB
		{
			get { return capacityZIndexTiB; }
			set { SetProperty(ref capacityZIndexTiB, value, "CapacityZIndexTiB"); }
		}

		public int CapacityZIndexTB
		{
			get { return capacityZIndexTB; }
			set { SetProperty(ref capacityZIndexTB, value, "CapacityZIndexTB"); }
		}

		/// <summary>
		/// Keeps both panel z-indices and the unit label in step with the index. 0 puts TiB on top
		/// and labels TiB, and 1 puts TB on top. Any other index, e.g. 2, hides both panels and
		/// labels TB.
		/// </summary>
		public int SelectedResultsUnitsIndex
		{
			get
			{
				return selectedResultsUnitsIndex;
			}
			set
			{
				SetProperty(ref selectedResultsUnitsIndex, value, "SelectedResultsUnitsIndex");
				CapacityZIndexTiB = SelectedResultsUnitsIndex == base2Index ? zVisible : zHidden;
				CapacityZIndexTB = SelectedResultsUnitsIndex == base10Index ? zVisible : zHidden;
				SelectedResultsUnits = SelectedResultsUnitsIndex == base2Index ? "TiB" : "TB";
			}
		}

		public string SelectedResultsUnits
		{
			get { return selectedResultsUnits; }
			set { SetProperty(ref selectedResultsUnits, value, "SelectedResultsUnits"); }
		}

		/// <summary>
		/// Stores the gatherer that every getter reads from; until this runs, Inputs and Results
		/// are null.
		/// </summary>
		public void BindEvents(IGatheredEverything gatherer)
		{
			this.gatherer = gatherer;
			gatherer.PropertyChanged += GatheredInputsOrOutputsChangedHandler;
		}

		/// <summary>
		/// Names other than "Inputs" and "Outputs", and null names, are ignored.
		/// </summary>
		private void GatheredInputsOrOutputsChangedHandler(object sender, PropertyChangedEventArgs e)
		{
			string propertyName = e.PropertyName;
			if (propertyName != null)
			{
				switch (propertyName)
				{
					case "Inputs":
						AbsorbNewInputs(gatherer.Inputs);
						break;
					case "Outputs":
						AbsorbNewResults(gatherer.Results);
						break;
				}
			}
		}

		/// <summary>
		/// Raising these names makes bindings re-read the input-derived getters; the values come
		/// from the gatherer, not from the argument.
		/// </summary>
		private void AbsorbNewInputs(UserInputsAndSelectionsWeNeedToSave inputs)
		{
			FirePropertyChangedEvent("PlatformModel", "RequestedNASTiB", "RequestedNASTB", "RequestedSANTiB", "RequestedSANTB", "RequestedTB", "RequestedTiB", "SANYieldNeededTiB", "SANYieldNeededTB", "NASYieldNeededTiB", "NASYieldNeededTB", "YieldNeededTiB", "YieldNeededTB");
		}

		/// <summary>
		/// Does the same for the result-derived getters when the gatherer raises "Outputs".
		/// </summary>
		private void AbsorbNewResults(ResultsWeNeedToPresent results)
		{
			FirePropertyChangedEvent("DiskShelfCount", "InternalDiskCount", "InternalDisksVisibility", "MarketingTB", "MarketingTiB", "SASPortCount", "FCPortCount", "StackCount", "DataDisks", "ParityDisks", "SpareDisks", "PolicySpareDisks", "DedicatedDisks", "MirrorDisks", "TotalDisks", "IOPS", "IOPSLabel", "YieldProvidedTiB", "YieldProvidedTB");
		}
	}
}

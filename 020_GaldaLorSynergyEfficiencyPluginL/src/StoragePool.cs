/*
 * Models one storage pool: a site, a RAID type and a drive type fixed at construction, plus a
 * growing list of capacity requirements that are summed into a GiB total. The name starts as
 * "Storage Pool" and may be changed, and requirements can only be appended through Add while being
 * exposed read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
	/// <summary>
	/// A recommended way of using disks to meet a given capacity requirement, usually associated with a service level.
	/// All understanding about the operating system should originate from within this class.
	/// </summary>
	public class StoragePool
	{
		/// <summary>
		/// Owned by this pool and only ever appended to; the DerivedMediaRequirements wrapper reads
		/// it live.
		/// </summary>
		private List<DerivedMediaRequirement> derivedMediaRequirements;

		/// <summary>
		/// Create the storage pool added to the given site and having the given RAID type and drive type.
		/// </summary>
		public StoragePool(Site site, RaidType raidType, DriveType driveType)
		{
			this.Site = site;
			this.RaidType = raidType;
			this.DriveType = driveType;
			this.Name = "Storage Pool";

			this.derivedMediaRequirements = new List<DerivedMediaRequirement>();
		}

		/// <summary>
		/// A name to describe the kind of data that will be stored on this media layout.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// The RAID (Redundancy) type that will be used in this pool.
		/// </summary>
		public RaidType RaidType { get; private set; }

		/// <summary>
		/// The category of disks that will be used in this pool.
		/// </summary>
		public DriveType DriveType { get; private set; }

		/// <summary>
		/// The site on which this pool will reside.
		/// </summary>
		public Site Site { get; private set; }

		/// <summary>
		/// The list of requirements that contribute to this pool.
		/// </summary>
		public ReadOnlyCollection<DerivedMediaRequirement> DerivedMediaRequirements
		{
			// A new wrapper is made on each get, but it wraps the same list rather than copying
			// it, so requirements added later show through wrappers already handed out.
			get { return new ReadOnlyCollection<DerivedMediaRequirement>(this.derivedMediaRequirements); }
		}

		/// <summary>
		/// Add the given media requirement to this pool's response.
		/// </summary>
		public void Add(DerivedMediaRequirement mediaRequirement)
		{
			this.derivedMediaRequirements.Add(mediaRequirement);
		}
		
		public override string ToString()
		{
			// Placeholder 4 is the total size, shown with thousands separators and one decimal, so
			// a total of 1234.56 prints as "1,234.6GiB".
			return string.Format("{0} ({4:#,##0.0}GiB) at {1} ({2}, {3})", Name, Site, DriveType, RaidType, CalculateTotalMediaRequirement_GiB());
		}

		public decimal CalculateTotalMediaRequirement_GiB()
		{
			// This accumulates each requirement's Size_GiB, so the returned
			// total is in GiB; a pool with no requirements returns 0.
			decimal totalMediaRequirementIncludingGrowthAndReserve_GiB = 0;
			foreach (DerivedMediaRequirement eachRequirementSettings in this.derivedMediaRequirements)
			{
				totalMediaRequirementIncludingGrowthAndReserve_GiB += (decimal)eachRequirementSettings.Size_GiB;
			}

			return totalMediaRequirementIncludingGrowthAndReserve_GiB;
		}
	}
}

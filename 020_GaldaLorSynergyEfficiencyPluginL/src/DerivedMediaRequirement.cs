/*
 * Pairs a workload's size with the site, drive type and RAID type it should be placed on. The
 * allocator uses these to group requirements into sites and pools. Mirror and slice versions are
 * produced as new instances through CloneForMirror and SlicedBy.
 */
using System;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Containza a MediaRequirementSize_GiB object.  This size_GiB object 
    /// paired with other things that are used to help sort the object into a 
    /// sensible pooling/site structure. 
    /// </summary>
    public class DerivedMediaRequirement
    {
        public DerivedMediaRequirement(IAtomicWorkload atomicWorkload, MediaRequirementSize_GiB size_GiB)
        {
            this.AtomicWorkload = atomicWorkload;
            this.Size_GiB = size_GiB;
        }

        /// <summary>
        /// Set by the deriver after construction and holds the default SiteBasis value until then.
        /// </summary>
        public SiteBasis SiteBasis
        {
            get;
            set;
        }

        public MediaRequirementSize_GiB Size_GiB
        {
            get;
            set;
        }

        public IAtomicWorkload AtomicWorkload
        {
            get;
            private set;
        }

        public DriveType ExpectedDriveType
        {
            get;
            set;
        }

        public RaidType ExpectedRaidType
        {
            get;
            set;
        }

        /// <summary>
        /// Only Backup and Production have mirrors. Passing a recovery site, for example when
        /// mirroring a mirror, throws ArgumentOutOfRangeException.
        /// </summary>
        public static SiteBasis SiteBasisForMirror(SiteBasis initialSiteBasis) 
        {
            switch (initialSiteBasis)
            {
                case GaldaLor.Synergy.EfficiencyPlugin.Logic.SiteBasis.Backup:
                    return SiteBasis.BackupRecovery;
                case GaldaLor.Synergy.EfficiencyPlugin.Logic.SiteBasis.Production:
                    return SiteBasis.ProductionRecovery;
                default:
                    string msg = string.Format("Cannot determine mirror for site basis {0}", initialSiteBasis);
                    throw new ArgumentOutOfRangeException("initialSiteBasis", msg);
            }
        }

        public override string ToString()
        {
            return string.Format(
                "* {0}GB on {1} disks with {2} redundancy at site={3} for workload={4}",
                this.Size_GiB,
                ExpectedDriveType, 
                ExpectedRaidType, 
                SiteBasis,
                AtomicWorkload);
        }

        public DerivedMediaRequirement CloneForMirror(bool matchPerformance)
        {
            // The mirror keeps the same workload and Size_GiB; only the site basis and possibly
            // the drive type change.
            var mirror = new DerivedMediaRequirement(this.AtomicWorkload, this.Size_GiB);

            mirror.SiteBasis = SiteBasisForMirror(this.SiteBasis);
            
            // A mirror without matching performance is placed on SATA drives.
            if (matchPerformance)
            {
                mirror.ExpectedDriveType = this.ExpectedDriveType;
            }
            else
            {
                mirror.ExpectedDriveType = DriveType.SATA;
            }
            
            mirror.ExpectedRaidType = this.ExpectedRaidType;

            return mirror;
        }

        /// <summary>
        /// The site basis is not compared; callers search only the pools of the matching site.
        /// </summary>
        public bool PoolMatchesMyExpectations(StoragePool pool) 
        {
            return 
                pool.DriveType == this.ExpectedDriveType 
                && pool.RaidType == this.ExpectedRaidType;
        }

        public DerivedMediaRequirement SlicedBy(int thisManyWays) 
        {
            // The size is divided by the given count using the division defined by
            // MediaRequirementSize_GiB; drive, RAID and site are carried over unchanged.
            MediaRequirementSize_GiB newSize_GiB = this.Size_GiB / thisManyWays;
            var result = new DerivedMediaRequirement(this.AtomicWorkload, newSize_GiB)
            {
                ExpectedDriveType = this.ExpectedDriveType,
                ExpectedRaidType = this.ExpectedRaidType,
                SiteBasis = this.SiteBasis,
            };
            return result;
        }
    }
}

/*
 * Turns one workload into disk requirements for up to four sites: production, backup (SnapVault),
 * and a mirror of each. SiteMediaRequirementCalculators maps every SiteBasis to one Determine
 * method, and YieldMediaRequirements runs each one, dropping the sites that return null because
 * the feature they depend on is off. Each Determine method first stores the saving rules for its
 * site in savingRulesForUseCase, and the three benefit calculators then read that field, so they
 * depend on a Determine method having run first. A size is built from data plus snapshot and clone
 * cost, with dedup and compression savings held as negative amounts. Free space is worked out last
 * from that subtotal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// A vendor specific deriver of storage media requirements, derived from the set of candidate workloads passed to an Efficiency Engine.
    /// </summary>
    [Serializable]
    public class GaldaLorMediaDeriver : IVendorSpecificMediaDeriver
    {
        /// <summary>
        /// Saving rules for the site being sized. Every Determine method overwrites it at its
        /// start, and the benefit calculators read it, so it holds whichever site was sized last
        /// and calls on one instance must not interleave.
        /// </summary>
        private SavingRulesForSite savingRulesForUseCase;

        public Dictionary<SiteBasis, SiteMediaRequirementCalculatorForGenericWorkloads> SiteMediaRequirementCalculators
        {
            get
            {
                // A new dictionary is built on every read. Each entry is bound to this instance's
                // method, so any subclass overrides take effect through it.
                return new Dictionary<SiteBasis, SiteMediaRequirementCalculatorForGenericWorkloads>()
                {
                    { SiteBasis.Production, DeterminePrimaryMediaRequirement },
                    { SiteBasis.Backup, DetermineSnapVaultMediaRequirement },
                    { SiteBasis.ProductionRecovery, DeterminePrimaryMirrorMediaRequirement },
                    { SiteBasis.BackupRecovery, DetermineSnapVaultMirrorMediaRequirement },
                };
            }
        }

        /// <summary>
        /// Returns the extra space needed so that the given proportion of the final total is free.
        /// Dividing by the used share gives the total per unit of data, and subtracting one leaves
        /// the overhead. For size 100 and 20 percent: used share 0.8, unit cost 1.25, result 25, so
        /// 125 in all with 25 free. A percentage of 100 divides by zero and throws
        /// DivideByZeroException.
        /// </summary>
        public static decimal CalculateOverheadGivenSizeAndExpectedOverheadProportion_Pct(decimal size, decimal freeProportion_Pct)
        {
            decimal freeProportion = freeProportion_Pct / 100m;

            decimal usedProportion = 1.0m - freeProportion;

            decimal totalUnitCost = 1.0m / usedProportion;

            //  size = ( totalUnitCost - 1) * size

            decimal result = (totalUnitCost - 1.0m) * size;
            return result;
        }

        public IEnumerable<DerivedMediaRequirement> YieldMediaRequirements(IGenericAtomicWorkload workload)
        {
            // This query is deferred: the calculators, and their writes to savingRulesForUseCase,
            // run only when the result is enumerated, and again on each enumeration. A null means
            // the site does not apply to this workload and is filtered out.
            var result = from x in SiteMediaRequirementCalculators
                         let calculator = x.Value
                         let requirement = calculator(workload)
                         where requirement != null
                         select requirement;
            return result;
        }

        public DerivedMediaRequirement DeterminePrimaryMediaRequirement(IGenericAtomicWorkload atomicWorkload)
        {
            // The rules must be set before the size is computed, since the benefit calculators
            // read them.
            this.savingRulesForUseCase = new SavingRulesForSite(atomicWorkload.UseCase, SiteBasis.Production).Apply();
            // The RAID type is always RAID_DP here; the drive type comes from the disk choice for
            // the production site.
            return new DerivedMediaRequirement(atomicWorkload, CalculatePrimaryMediaRequirementSize_GiB(atomicWorkload))
            {
                SiteBasis = SiteBasis.Production,
                ExpectedDriveType = DetermineRoughDriveTypeBySiteBasisFromOurUseCaseDiskChoice(atomicWorkload.UseCase, SiteBasis.Production),
                ExpectedRaidType = RaidType.RAID_DP,
            };
        }

        public DerivedMediaRequirement DetermineSnapVaultMirrorMediaRequirement(IGenericAtomicWorkload atomicWorkload)
        {
            this.savingRulesForUseCase = new SavingRulesForSite(atomicWorkload.UseCase, SiteBasis.BackupRecovery).Apply();
            UseCaseProvisioningOptions provisioningOptions = atomicWorkload.UseCase.WorkloadProvisioningOptions;
            // A SnapVault mirror exists only when SnapVault is both enabled and mirrored;
            // otherwise null leaves this site out.
            if (provisioningOptions.GaldaLor_SnapVaultEnabled && provisioningOptions.GaldaLor_SnapVaultMirrored)
            {
                // Reuses the backup requirement. CloneForMirror moves it to BackupRecovery and
                // keeps the drive type only when the mirror matches performance, otherwise SATA.
                return DetermineSnapVaultMediaRequirement(atomicWorkload).CloneForMirror(provisioningOptions.OffsiteMirrorHasMatchingPerformance);
            }
            else
            {
                return null;
            }
        }

        public DerivedMediaRequirement DeterminePrimaryMirrorMediaRequirement(IGenericAtomicWorkload atomicWorkload)
        {
            this.savingRulesForUseCase = new SavingRulesForSite(atomicWorkload.UseCase, SiteBasis.ProductionRecovery).Apply();

            UseCaseProvisioningOptions provisioningOptions = atomicWorkload.UseCase.WorkloadProvisioningOptions;
            // Without an offsite mirror there is no production-recovery requirement.
            if (provisioningOptions.OffsiteMirrorKept)
            {
                // The mirror needs the same size as production, so the production requirement is
                // computed and then recast by CloneForMirror to ProductionRecovery.
                var primaryResult = DeterminePrimaryMediaRequirement(atomicWorkload);
                return primaryResult.CloneForMirror(provisioningOptions.OffsiteMirrorHasMatchingPerformance);
            }
            else
            {
                return null;
            }
        }

        public MediaRequirementSize_GiB CalculatePrimaryMediaRequirementSize_GiB(IGenericAtomicWorkload atomicWorkload)
        {
            // Snapshot and clone costs are computed first because each savings figure is a
            // percentage of data plus both costs.
            decimal snapShotCost_GiB = CalculateSnapshotOverhead_GiB(atomicWorkload);

            decimal cloneCost_GiB = CalculateCloneOverhead_GiB(atomicWorkload);

            var result = new MediaRequirementSize_GiB()
            {
                DataSize_GiB = atomicWorkload.DataSize_GiB,
                SnapshotCost_GiB = snapShotCost_GiB,
                CloneCost_GiB = cloneCost_GiB,
                BenefitFromDeDup_GiB = CalculateBenefitFromDeDup_GiB(atomicWorkload, snapShotCost_GiB, cloneCost_GiB),
                BenefitFromCompression_GiB = CalculateBenefitFromCompression_GiB(atomicWorkload, snapShotCost_GiB, cloneCost_GiB),
                BenefitFromDedupAndCompression_GiB = CalculateBenefitFromDedupeAndCompression_GiB(atomicWorkload, snapShotCost_GiB, cloneCost_GiB),
            };
            // Free space is assigned last because it is derived from the Total_GiB of the fields
            // already set.
            result.FreeSpace_GiB = CalculateFreeSpace_GiB(atomicWorkload, result.Total_GiB);

            return result;
        }

        public virtual decimal CalculateBenefitFromDeDup_GiB(IGenericAtomicWorkload atomicWorkload,  decimal snapShotCost_GiB, decimal cloneCost_GiB)
        {
            // savingRulesForUseCase must already be set by a Determine method; rules that forbid
            // deduplication yield no saving.
            if (!savingRulesForUseCase.CanConsiderDeduplication)
            {
                return 0m;
            }

            decimal savings_Pct = atomicWorkload.InternalDuplication_Percent;

            decimal sum = (atomicWorkload.DataSize_GiB + snapShotCost_GiB + cloneCost_GiB);

            // The saving is returned as a negative amount. Example: data 100, snapshot 20, clone 0
            // and 30 percent give 0 - 120 * 0.3 = -36.
            return 0m - (sum *  (savings_Pct / 100m));
        }

        public virtual decimal CalculateBenefitFromCompression_GiB(IGenericAtomicWorkload atomicWorkload,  decimal snapShotCost_GiB, decimal cloneCost_GiB)
        {
            if (!savingRulesForUseCase.CanConsiderCompression)
            {
                return 0m;
            }

            decimal savings_Pct = atomicWorkload.Compression_Percent;

            decimal sum = (atomicWorkload.DataSize_GiB + snapShotCost_GiB + cloneCost_GiB);

            // Same form as the dedup saving, using Compression_Percent on the same sum.
            return 0m - (sum * (savings_Pct / 100m));
        }

        public virtual decimal CalculateBenefitFromDedupeAndCompression_GiB(IGenericAtomicWorkload atomicWorkload,  decimal snapShotCost_GiB, decimal cloneCost_GiB)
        {
            if (!savingRulesForUseCase.CanconsiderDedupAndCompression)
            {
                return 0m;
            }

            decimal savings_Pct = atomicWorkload.DeduplicationPlusCompression_Percent;

            decimal sum = (atomicWorkload.DataSize_GiB + snapShotCost_GiB + cloneCost_GiB);

            // Uses the combined percentage on the same sum; each of the three savings is computed
            // on its own from that sum.
            return 0m - (sum * (savings_Pct / 100m));
        }

        public virtual decimal CalculateCloneOverhead_GiB(IGenericAtomicWorkload atomicWorkload)
        {
            UseCaseProvisioningOptions provisioningOptions = atomicWorkload.UseCase.WorkloadProvisioningOptions;
            // In this class both branches give zero, so primary sizes carry no clone cost; the
            // unoptimized subclass overrides this method.
            if (!provisioningOptions.GaldaLor_ClonesEnabled)
            {
                return 0m;
            }
            return 0m;
        }

        public decimal CalculateFreeSpace_GiB(IAtomicWorkload atomicWorkload, decimal subTotalSoFar_GiB)
        {
            UseCaseThinProvOptions thinProvisioned = atomicWorkload.UseCase.WorkloadProvisioningOptions.ThinProvisioning;
            decimal expectedFreeSpace = thinProvisioned.ExpectedFreeSpace_Pct;
            // With thin provisioning only a share of the expected free space is reserved. Example:
            // 20 percent expected and a proportion of 50 give 10 percent, and a subtotal of 90
            // then gains 10 GiB.
            if (thinProvisioned.GaldaLor_UseThinProvisioning)
            {
                expectedFreeSpace *= thinProvisioned.GaldaLor_FreeSpaceProportionToThinProvision / 100m;
            }
            decimal result = CalculateOverheadGivenSizeAndExpectedOverheadProportion_Pct(subTotalSoFar_GiB, expectedFreeSpace);
            return result;
        }
        public decimal CalculateFreeSpaceForSnapVault_GiB(IAtomicWorkload atomicWorkload, decimal subTotalSoFar_GiB)
        {
            // Backup space uses its own free-space percentage and ignores thin provisioning.
            decimal result = CalculateOverheadGivenSizeAndExpectedOverheadProportion_Pct(
                subTotalSoFar_GiB,
                atomicWorkload.UseCase.WorkloadProvisioningOptions.GaldaLor_SnapVaultFreeSpace);
            return result;
        }

        public decimal CalculateSnapshotOverhead_GiB(IGenericAtomicWorkload workload)
        {
            SnapshotConsumptionCalculator calculator = MakeSnapshotConsumptionCalculator(workload);

            // The calculator returns a factor per unit of data, so the overhead scales with
            // DataSize_GiB.
            decimal result = calculator.CalculateSnapshotOverheadFactor() * workload.DataSize_GiB;

            return result;
        }

        public DerivedMediaRequirement DetermineSnapVaultMediaRequirement(IGenericAtomicWorkload atomicWorkload)
        {
            this.savingRulesForUseCase = new SavingRulesForSite(atomicWorkload.UseCase, SiteBasis.Backup).Apply();
            UseCaseProvisioningOptions provisioningOptions = atomicWorkload.UseCase.WorkloadProvisioningOptions;

            // Without SnapVault there is no backup-site requirement.
            if (!provisioningOptions.GaldaLor_SnapVaultEnabled)
            {
                return null;
            }

            // Retention is the longer of the monthly and weekly chains, counting 30 days a month
            // and 7 a week. Example: 3 monthly and 8 weekly give max(90, 56) = 90 days.
            decimal snapVaultRetentionCountInDays = Math.Max(
                provisioningOptions.GaldaLor_SnapVaultRetentionCountForMonthlySnapshots * 30,
                provisioningOptions.GaldaLor_SnapVaultRetentionCountForWeeklySnapshots * 7);

            decimal blockTurnOverPerDay = atomicWorkload.BlockTurnOverPerActiveDay_Percent / 100.0m;

            decimal turnOverOverRetention = blockTurnOverPerDay * snapVaultRetentionCountInDays;

            // Vault snapshot space is daily turnover times retention days times data. Example: 2
            // percent a day over 90 days on 100 GiB gives 0.02 * 90 * 100 = 180 GiB.
            decimal result = atomicWorkload.DataSize_GiB * turnOverOverRetention;

            decimal snapShotCost_GiB = result;

            // No clones are counted at the backup site.
            decimal cloneCost_GiB = 0.0m;

            var calculated = new MediaRequirementSize_GiB()
            {
                DataSize_GiB = atomicWorkload.DataSize_GiB,
                SnapshotCost_GiB = snapShotCost_GiB,
                CloneCost_GiB = cloneCost_GiB,
                BenefitFromDeDup_GiB = CalculateBenefitFromDeDup_GiB(atomicWorkload, snapShotCost_GiB, cloneCost_GiB),
                BenefitFromCompression_GiB = CalculateBenefitFromCompression_GiB(atomicWorkload, snapShotCost_GiB, cloneCost_GiB),
                BenefitFromDedupAndCompression_GiB = CalculateBenefitFromDedupeAndCompression_GiB(atomicWorkload, snapShotCost_GiB, cloneCost_GiB),
            };
            // Free space comes last, from Total_GiB, using the SnapVault percentage.
            calculated.FreeSpace_GiB = CalculateFreeSpaceForSnapVault_GiB(atomicWorkload, calculated.Total_GiB);

            return new DerivedMediaRequirement(atomicWorkload, calculated)
            {
                SiteBasis = SiteBasis.Backup,
                ExpectedRaidType = RaidType.RAID_DP,
                ExpectedDriveType = DetermineRoughDriveTypeBySiteBasisFromOurUseCaseDiskChoice(atomicWorkload.UseCase, SiteBasis.Backup),
            };

        }

        /// <summary>
        /// This method is virtual so a subclass can read a different disk flag. Any choice not
        /// marked SATA is taken as FC.
        /// </summary>
        public virtual DriveType DetermineRoughDriveTypeForPrimaryStorageFromOurUseCaseDiskChoice(IUseCase useCase)
        {
            if (useCase.WorkloadProvisioningOptions.DiskChoice.GaldaLor_UseSata)
            {
                return DriveType.SATA;
            }
            return DriveType.FC_SAS;
        }

        public DriveType DetermineRoughDriveTypeBySiteBasisFromOurUseCaseDiskChoice(IUseCase useCase, SiteBasis siteBasis)
        {
            // if the user doesn't want sata, we assume fc and so on...
            DriveType rough = this.DetermineRoughDriveTypeForPrimaryStorageFromOurUseCaseDiskChoice(useCase);

            UseCaseProvisioningOptions options = useCase.WorkloadProvisioningOptions;
            // Only production, and production recovery with matching performance, take the primary
            // drive type; every other site gets SATA. An unknown SiteBasis throws
            // NotImplementedException.
            switch (siteBasis)
            {
                case SiteBasis.Production:
                    return rough;
                case SiteBasis.ProductionRecovery:
                    if (options.OffsiteMirrorHasMatchingPerformance)
                    {
                        return rough;
                    }
                    else
                    {
                        return DriveType.SATA;
                    }
                case SiteBasis.Backup:
                    return DriveType.SATA;
                case SiteBasis.BackupRecovery:
                    return DriveType.SATA;
                default:
                    throw new NotImplementedException();
            }
        }

        private SnapshotConsumptionCalculator MakeSnapshotConsumptionCalculator(IGenericAtomicWorkload workload)
        {
            IUseCase useCase = workload.UseCase;
            UseCaseProvisioningOptions provisioningOptions = useCase.WorkloadProvisioningOptions;
            SnapshotConsumptionCalculator result = new SnapshotConsumptionCalculator()
            {
                EnableSnapshots = provisioningOptions.GaldaLor_SnapshotsEnabled,
                ActiveDaysPerWeek = workload.ActiveDaysPerWeek,
                BlockTurnOverDailyOverlap_Factor = workload.BlockTurnOverDailyOverlap_Percent / 100.0m,
                BlockTurnOverPerDay_Factor = workload.BlockTurnOverPerActiveDay_Percent / 100.0m,
                SnapshotRetentionCountForDailySnapshots = provisioningOptions.GaldaLor_SnapshotRetentionCountForDailySnapshots,
                SnapshotRetentionCountForWeeklySnapshots = provisioningOptions.GaldaLor_SnapshotRetentionCountForWeeklySnapshots,
            };
            return result;


        }
    }
}

/*
 * Rates how well each storage system's spare drives meet TR3838 spare counts, then rolls the
 * ratings up for a whole scenario. For one system, drives are grouped by capacity summary. For
 * each group, the Minimum, Maximum and Balanced requirements are summed over all controllers, and
 * the group's drives in role "spare" or "policyspare" are counted and compared with them. A
 * scenario is Insufficient if any system is, takes the shared status when every system agrees, and
 * is Mixed otherwise.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public static class DetermineDiskSpareStatus
    {

        public static DiskSpareStatus DetermineDiskSpareStatusForScenairoModel(ScenarioModel model)
        {
            // Returned unchanged when the scenario has no storage systems.
            DiskSpareStatus status = DiskSpareStatus.Maximum_Spares;

            // Each Any or All pass recomputes the per-system status, so one system can be
            // evaluated several times.
            if (model.StorageSystems.Any(s => DetermineDiskSpareStatusForSystem(s) == DiskSpareStatus.Insufficient)) return DiskSpareStatus.Insufficient;

            if (model.StorageSystems.Any())
            {
                // When every system shares one of these statuses, the first system's status is
                // that common value. FirstOrDefault cannot yield null here because Any was
                // checked.
                if (model.StorageSystems.All(s => DetermineDiskSpareStatusForSystem(s) == DiskSpareStatus.Minimum_Spares) || model.StorageSystems.All(s => DetermineDiskSpareStatusForSystem(s) == DiskSpareStatus.Maximum_Spares) || model.StorageSystems.All(s => DetermineDiskSpareStatusForSystem(s) == DiskSpareStatus.Balanced))
                {
                    status = DetermineDiskSpareStatusForSystem(model.StorageSystems.FirstOrDefault());
                }
                else
                {
                    // For example, one system Balanced and another Minimum_Spares gives Mixed.
                    status = DiskSpareStatus.Mixed;
                }
            }
            return status;
        }

        public static DiskSpareStatus DetermineDiskSpareStatusForSystem(StorageSystem system)
        {
            DiskSpareStatus audit = DiskSpareStatus.Maximum_Spares;
            // Systems with no aggregates defined are reported Maximum_Spares without counting any
            // drives.
            bool isAggrBuildAuto = system.HasAggregatesDefined();
            if (!isAggrBuildAuto) return audit;

            // The lambda updates the captured audit variable, so the result builds up across all
            // capacity groups.
            var getSpareStatus = new System.Action<IGrouping<DriveSummary, Drive>>(
                group =>
                {
                    var maxCount = RequiredTR3838SpareCount(system, SparesLevel.Maximum, group.Key);

                    var minCount = RequiredTR3838SpareCount(system, SparesLevel.Minimum, group.Key);
                    var bestPracticeCount = RequiredTR3838SpareCount(system, SparesLevel.Balanced, group.Key);

                    int ownedSpareDriveCount = group.Where(d => d.Role == "policyspare" || d.Role == "spare").Count();
                    // Thresholds are tested in order: minimum, then maximum, then balanced. With
                    // min 2, max 4 and balanced 6, owning 1 gives Insufficient, 3 gives
                    // Minimum_Spares, 5 gives Balanced, and 6 or more leaves audit unchanged.
                    if (ownedSpareDriveCount < minCount)
                    {
                        audit = DiskSpareStatus.Insufficient;
                    }
                    else if (ownedSpareDriveCount < maxCount)
                    {
                        // Keeps whichever of the two statuses has the larger enum value.
                        audit = CompareDiskSpareStatus(DiskSpareStatus.Minimum_Spares, audit);
                    }
                    else if (ownedSpareDriveCount < bestPracticeCount)
                    {
                        audit = CompareDiskSpareStatus(DiskSpareStatus.Balanced, audit);
                    }
                }
                );

            // Groups form by equality of CapacitySummary, so each distinct drive summary is rated
            // separately.
            system.AllDrives.GroupBy(d => d.CapacitySummary).ToList().ForEach(group => getSpareStatus(group));
            return audit;
        }

        /// <summary>
        /// With 2 controllers, min is 2 and max is 4. If best practice is 6, then 7 spares gives
        /// Balanced, 4 gives Maximum_Spares, 2 gives Minimum_Spares, and 3 gives Insufficient,
        /// because only an exact match with min counts.
        /// </summary>
        private static DiskSpareStatus GetDiskSpareStatus(int numberOfSpares, int numberOfSparesForBestPractice, int numberOfControllers)
        {
            
            int minSpare = numberOfControllers;
            int maxSpare = 2 * numberOfControllers;
            if (numberOfSpares >= numberOfSparesForBestPractice) return DiskSpareStatus.Balanced;
            else if (numberOfSpares >= maxSpare) return DiskSpareStatus.Maximum_Spares;
            else if (numberOfSpares == minSpare) return DiskSpareStatus.Minimum_Spares;
            else return DiskSpareStatus.Insufficient;
        }

        /// <summary>
        /// Returns the status with the greater underlying enum value. On a tie both values are
        /// equal.
        /// </summary>
        private static DiskSpareStatus CompareDiskSpareStatus(DiskSpareStatus status_1, DiskSpareStatus status_2)
        {
            if (status_1 < status_2)
            {
                return status_2;
            }
            return status_1;
        }

        /// <summary>
        /// Sums the calculator's requirement for each controller. Raid groups are counted across
        /// that controller's aggregates, and the drive count uses only its owned drives that match
        /// the summary. An entry-level system is one that is embedded and has exactly one shelf.
        /// </summary>
        private static int RequiredTR3838SpareCount(StorageSystem system, SparesLevel spareLevel, DriveSummary driveSummary)
        {
            int requiredSpares = 0;
            system.Controllers.ToList().ForEach(c =>
                    {
                        var raidGroupCount = c.Aggregates.SelectMany(a => a.RaidGroups).Count();
                        var calculator =
                            new TR3838SpareCountCalculator()
                            {
                                RaidGroupCount = raidGroupCount,
                                IsQualifiedEntryLevelSystem = system.IsEmbedded() && (system.Shelves).Count == 1,
                                SparesLevel = spareLevel,
                                DriveCount = c.OwnedDrives.Where(d => d.CapacitySummary.Equals(driveSummary)).Count()
                            };
                        requiredSpares += calculator.QualifyingSparesRequired;
                    }
                 );
            return requiredSpares;
        }
    }
}

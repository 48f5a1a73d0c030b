/*
 * Extension methods on Controller that pick a spare-drive calculator from the storage system's
 * effective policies, generate unused volume and aggregate names, list card ports, record onboard
 * port types and answer licensing questions. The name generators start from a count of existing
 * items and step upward, calling the duplicate checks on each candidate. Onboard port recording
 * needs the private initializer to run first so the option dictionary exists before it is read.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Spares;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsController
    {
        public static ICalculateSpareDriveRequirements GetSingleUseSparesCalculator(this Controller controller)
        {
            var storageSystem = controller.StorageSystem;

            var sparesPolicy = storageSystem.GetEffectivePolicy<SpareDrivePolicy>();
            // E-Series is tested first, so on those systems the spare policy's settings are not
            // consulted and only the default RAID type is passed on.
            if (storageSystem.IsESeries())
            {
                return new ESeriesSpareCountCalculator
                {
                    RaidType = storageSystem.GetEffectivePolicy<RaidPolicy>().DefaultRaidType
                };
            }

            if (sparesPolicy.IsFollowBestPractice)
            {
                // Throws NotImplementedException unless both TreatSASAndFCAsEquivalent and
                // MatchDriveSize are set, so the best-practice calculator is built only for those
                // settings.
                sparesPolicy.CrashOnNotImplementedSpareDrivePolicySettings();
                // RAID groups are counted over every aggregate of this controller, and entry level
                // means embedded with exactly one shelf.
                return new TR3838SpareCountCalculator
                {
                    RaidGroupCount = controller.Aggregates.SelectMany(a => a.RaidGroups).Count(),
                    IsQualifiedEntryLevelSystem = storageSystem.IsEmbedded() && storageSystem.Shelves.Count == 1,
                    SparesLevel = sparesPolicy.SparesLevel
                };
            }

            // Reached when the system is not E-Series and best practice is off.
            return new ManualSpareCountCalculator
            {
                CustomLimitOnDrivesPerSpare = sparesPolicy.CustomLimitOnDrivesPerSpare,
                CustomMinimumSparesPerDriveTypePerController =
                    sparesPolicy.CustomMinimumSparesPerDriveTypePerController
            };
        }

        private static void CrashOnNotImplementedSpareDrivePolicySettings(this SpareDrivePolicy sparesPolicy)
        {
            if (!sparesPolicy.TreatSASAndFCAsEquivalent) throw new System.NotImplementedException();
            if (!sparesPolicy.MatchDriveSize) throw new System.NotImplementedException();
        }

        public static string DetermineNewVolName(this Controller controller)
        {
            // With three volumes across the aggregates the first candidate is vol3, and if that is
            // taken the loop tries vol4, vol5 and so on until IsDuplicatedVolumeName reports
            // false.
            var volCount = controller.Aggregates.SelectMany(a => a.Volumes).Count();
            var volName = string.Format("vol{0}", volCount);
            while (controller.IsDuplicatedVolumeName(volName))
            {
                volCount++;
                volName = string.Format("vol{0}", volCount);
            }
            return volName;
        }

        public static bool IsDuplicatedVolumeName(this Controller controller, string volName)
        {
            // A null Volumes collection counts as no duplicate, and names must match exactly, case
            // included.
            if ((controller.Volumes != null) && ((controller.Volumes.Where(v => v.Name == volName)).SingleOrDefault() != null))
            {
                return true;
            }
            return false;
        }

        public static string DetermineNewAggregateName(this Controller controller)
        {
            // A null controller or null Aggregates list starts the count at zero, giving aggr0.
            var aggrCount = (controller != null) ? ((controller.Aggregates != null) ? controller.Aggregates.Count : 0) : 0;

            var aggrName = string.Format("aggr{0}", aggrCount);
            // A null controller skips this call, since the check reads
            // controller.Aggregates.
            while (controller != null && controller.IsDuplicatedAggregateName(aggrName))
            {
                aggrCount++;
                aggrName = string.Format("aggr{0}", aggrCount);
            }
            return aggrName;
        }

        public static bool IsDuplicatedAggregateName(this Controller controller, string aggrName)
        {
            if ((controller.Aggregates != null) && ((controller.Aggregates.Where(a => a.Name == aggrName)).SingleOrDefault() != null))
            {
                return true;
            }
            return false;
        }

        public static IEnumerable<PhysicalPortBase> AllPorts(this Controller controller)
        {
            return controller.Cards.SelectMany(c => c.Ports);
        }

        public static void AddOnBoardPortsInformation(this Controller controller, string channel, string type)
        {
            // Must run before the dictionary is read below, since a controller may not have one
            // yet.
            controller.InitializeOnboardPortConfigurationIfNecessary();

            var onBoardPortConfiguration = controller.OnboardPortConfiguration;
            // The first type recorded for a channel wins, and later calls for that channel leave
            // it unchanged.
            if (!onBoardPortConfiguration.ContainsKey(channel))
                onBoardPortConfiguration[channel] = type;
        }

        private static void InitializeOnboardPortConfigurationIfNecessary(this Controller controller)
        {
            if (controller.OnboardPortConfiguration == null)
            {
                controller.OnboardPortConfiguration = new OptionDictionary();
            }
        }

        public static decimal GetMaxDataConstituentSize(this Controller node)
        {
            var platform = node.StorageSystem.BoundPlatformIfKnown;
            return platform.InfiniteVolumeDataConstituentSize_TB;
        }

        public static bool IsVStorageAttachLicensedOrVSeries(this Controller controller)
        {
            // Non-V-Series systems qualify when the controller or the cluster holds a
            // vstorageattach license with a non-empty value and the platform supports that
            // license; V-Series returns true without looking at licenses.
            if (!controller.StorageSystem.IsVSeries())
            {
                return (controller.Licenses.ContainsKey("vstorageattach") &&
                        !string.IsNullOrEmpty(controller.Licenses["vstorageattach"]) &&
                        controller.StorageSystem.SupportsVStorageAttachLicense())
                || (controller.StorageSystem.Cluster != null &&
                        controller.StorageSystem.Cluster.Licenses.ContainsKey("vstorageattach") &&
                        !string.IsNullOrEmpty(controller.StorageSystem.Cluster.Licenses["vstorageattach"]) &&
                        controller.StorageSystem.SupportsVStorageAttachLicense());
            }
            return true;
        }
    }
}

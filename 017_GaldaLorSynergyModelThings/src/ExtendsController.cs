/*
 * Controller extensions: choosing a spare-drive calculator from the storage system's effective
 * spares policy, generating unique volume and aggregate names, recording onboard ports, reading a
 * platform size limit and checking the v_storageattach licence. The naming methods start from a
 * count of existing items and step upward until the duplicate check passes. Onboard port
 * information goes into an OptionDictionary that is created on first use.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath.Spares;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsController
    {
        public static ICalculateSpareDriveRequirements GetSingleUseSparesCalculator(this Controller controller)
        {
            StorageSystem ss = controller.StorageSystem;
            SpareDrivePolicy sparesPolicy = ss.GetEffectivePolicy<SpareDrivePolicy>();
            
            // Checked before the spares policy is consulted, so IsESeries systems always get the
            // ESeries calculator, using the default RAID type from the effective RaidPolicy.
            if (ss.IsESeries())
            {
                return new ESeriesSpareCountCalculator()
                {
                    RaidType = ss.GetEffectivePolicy<RaidPolicy>().DefaultRaidType,
                };
            }

            if (sparesPolicy.IsFollowBestPractice)
            {
                // Must run before the best-practice calculator is built, so unsupported policy
                // settings throw NotImplementedException instead of being silently ignored.
                CrashOnNotImplementedSpareDrivePolicySettings(sparesPolicy);
                
                // Counts RAID groups across all of the controller's aggregates. The system is
                // entry-level only when IsEmbedded holds and it has exactly one shelf.
                return new TR3838SpareCountCalculator()
                {
                    RaidGroupCount = controller.Aggregates.SelectMany(a => a.RaidGroups).Count(),
                    IsQualifiedEntryLevelSystem = ss.IsEmbedded() && ss.Shelves.Count == 1,
                    SparesLevel = sparesPolicy.SparesLevel
                };

            }
            // Without best practice, the policy's custom per-spare and minimum-spare limits are
            // copied as they are.
            return new ManualSpareCountCalculator()
                {
                    CustomLimitOnDrivesPerSpare = sparesPolicy.CustomLimitOnDrivesPerSpare,
                    CustomMinimumSparesPerDriveTypePerController = sparesPolicy.CustomMinimumSparesPerDriveTypePerController
                };
        }

        private static void CrashOnNotImplementedSpareDrivePolicySettings(this SpareDrivePolicy sparesPolicy)
        {
            if (!sparesPolicy.TreatSASAndFCAsEquivalent) { throw new NotImplementedException(); }
            if (!sparesPolicy.MatchDriveSize) { throw new NotImplementedException(); }
        }

        public static string DetermineNewVolName(this Controller controller)
        {
            // Generate a unique name 
            int volIndex = controller.Aggregates.SelectMany(a => a.Volumes).Count();
            // The starting index is the number of volumes across all aggregates. For example,
            // three volumes gives "vol3", and if that name is taken the loop tries "vol4" and so
            // on.
            string volName = string.Format("vol{0}", volIndex);

            while (controller.IsDuplicatedVolumeName(volName))
            {
                volIndex++;
                volName = string.Format("vol{0}", volIndex);
            }

            return volName;
        }

        public static bool IsDuplicatedVolumeName(this Controller controller, string volName)
        {
            if (controller.Volumes != null)
            {
                // Checks controller.Volumes, not the aggregate volumes counted above.
                // SingleOrDefault throws if two volumes already share the name.
                if (controller.Volumes.Where(v => v.Name == volName).SingleOrDefault() != null)
                {
                    return true;
                }
            }
            return false;
        }

        public static string DetermineNewAggregateName(this Controller controller)
        {
            // Generate a unique name 
            int aggIndex = controller != null ? (controller.Aggregates != null ? controller.Aggregates.Count : 0) : 0;
            // A null Aggregates collection starts the index at 0, giving "aggr0".
            string aggrName = string.Format("aggr{0}", aggIndex);

            while (controller != null && controller.IsDuplicatedAggregateName(aggrName))
            {
                aggIndex++;
                aggrName = string.Format("aggr{0}", aggIndex);
            }

            return aggrName;
        }

        public static bool IsDuplicatedAggregateName(this Controller controller, string aggrName)
        {
            if (controller.Aggregates != null)
            {
                // SingleOrDefault throws if two aggregates already share the name.
                if (controller.Aggregates.Where(a => a.Name == aggrName).SingleOrDefault() != null)
                {
                    return true;
                }
            }
            return false;
        }

        public static IEnumerable<PhysicalPortBase> AllPorts(this Controller controller)
        {
            // Flattens the ports of every card and is evaluated lazily.
            return controller.Cards.SelectMany(c => c.Ports);
        }

        private static void InitializeOnboardPortConfigurationIfNecessary(this Controller controller)
        {
            if (controller.OnboardPortConfiguration == null)
            {
                controller.OnboardPortConfiguration = new OptionDictionary();
            }
        }

        public static void AddOnBoardPortsInformation(this Controller controller, string channel, string type)
        {
            controller.InitializeOnboardPortConfigurationIfNecessary();

            OptionDictionary od = controller.OnboardPortConfiguration;

            // The first type recorded for a channel is kept, and later calls for the same channel
            // are ignored.
            if (!od.ContainsKey(channel)) 
            { 
                od[channel] = type; 
            }
        }

        public static decimal GetMaxDataConstituentSize(this Controller node)
        {
            // Value is in TB and comes from the bound platform.
            return node.StorageSystem.BoundPlatformIfKnown.InfiniteVolumeDataConstituentSize_TB;
        }

        /// <summary>
        /// Check if the Controller is licensed for v_storageattach or if it is a V-Series storage.
        /// </summary>
        /// <returns>boolean true if license is enabled else false</returns>
        public static bool IsVStorageAttachLicensedOrVSeries(this Controller controller)
        {
            // If IsVSeries holds, the method always returns true.
            if (!controller.StorageSystem.IsVSeries())
            {
                // Otherwise a non-empty v_storageattach licence on either the controller or its
                // cluster is needed, and in both cases the storage system must support that
                // licence.
                if (!(controller.Licenses.ContainsKey("v_storageattach")
                   && !string.IsNullOrEmpty(controller.Licenses["v_storageattach"])
                   && controller.StorageSystem.SupportsVStorageAttachLicense())
                   && !(controller.StorageSystem.Cluster != null
                   && controller.StorageSystem.Cluster.Licenses.ContainsKey("v_storageattach")
                   && !string.IsNullOrEmpty(controller.StorageSystem.Cluster.Licenses["v_storageattach"])
                   && controller.StorageSystem.SupportsVStorageAttachLicense()))
                { 
                    return false; 
                }
            }
            return true;
        }
    }

}

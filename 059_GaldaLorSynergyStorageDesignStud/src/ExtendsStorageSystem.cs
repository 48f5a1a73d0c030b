/*
 * Naming helpers. A storage system's display name falls back from its stored Name to a generated
 * "name (platform model)" string, and a cluster gets the next free vserver name.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public static class ExtendsStorageSystem
    {
        public static string AssignStorageSystemName(this StorageSystem system)
        {
            var storageSystemName = system.GetStorageSystemName();
            return String.Format("{0} ({1})", storageSystemName, system.BoundPlatformIfKnown.PlatformModel);
        }

        public static string DisplayName(this StorageSystem system)
        {
            // A null system yields an empty string rather than an exception.
            if (null == system)
            {
                return String.Empty;
            }

            if (!string.IsNullOrEmpty(system.Name))
            {
                return system.Name;
            }
            return system.AssignStorageSystemName();
        }
    }

    public static class ExtendsCluster
    {
        public static bool IsDuplicatedvServerName(this Cluster cluster, string name)
        {
            // The name match is exact, case-sensitive string equality.
            if (cluster.VServers.Where(s => s.Name == name).Count() > 0)
            {
                return true;
            }
            return false;
        }

        public static string DetermineNewVserverName(this Cluster cluster)
        {
            // Starts at the current vserver count and counts up until a name is unused. For
            // example, with vs0 and vs2 present, count 2 gives vs2, which is taken, so vs3 is
            // returned.
            var numberOfExistingVx = cluster.VServers.Count;
            var vxName = String.Format("vs{0}", numberOfExistingVx);
            while (cluster.IsDuplicatedvServerName(vxName) == true)
            {
                numberOfExistingVx++;
                vxName = String.Format("vs{0}", numberOfExistingVx);
            }
            return vxName;
        }
    }
}

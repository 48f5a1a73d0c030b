/*
 * Resolves a navigation selection into its owning storage system, controller, cluster or VServer
 * by following parent links upward, such as Lun to Volume to Aggregate to Controller to
 * StorageSystem. Unrecognized types give null. The try blocks turn a missing link anywhere in a
 * chain into null instead of an exception. The combined methods try one target kind first and fall
 * back to another, so callers get whichever owner applies to the selection.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public static class NavigationSelectionConverter
    {
        internal static StorageSystem ConvertToStorageSystem(object foreign)
        {
            try
            {
                if (foreign is StorageSystem)
                {
                    return (StorageSystem)foreign;
                }
                else if (foreign is Controller)
                {
                    return ((Controller)foreign).StorageSystem;
                }
                else if (foreign is Aggregate)
                {
                    return ((Aggregate)foreign).Controller.StorageSystem;
                }
                else if (foreign is Volume)
                {
                    return ((Volume)foreign).Aggregate.Controller.StorageSystem;
                }
                else if (foreign is Qtree)
                {
                    // A qtree and a lun both reach the storage system through their volume; a
                    // lun's qtree is not consulted here.
                    return ((Qtree)foreign).Volume.Aggregate.Controller.StorageSystem;
                }
                else if (foreign is Lun)
                {
                    return ((Lun)foreign).Volume.Aggregate.Controller.StorageSystem;
                }
                else
                {
                    return null;
                }
            }
            catch (NullReferenceException)
            {
                return null;
            }

        }

        /// <summary>
        /// Needs no try block of its own: the cluster and VServer branches read a single property,
        /// and every other object goes to ConvertToStorageSystem, which already catches broken
        /// chains.
        /// </summary>
        internal static BelongsToScenario ConvertToClusterOrStorageSystem(object foreign)
        {
            if (foreign is Cluster)
            {
                return (Cluster)foreign;
            }
            else if (foreign is VServer)
            {
                return ((VServer)foreign).Cluster;
            }
            else
            {
                return ConvertToStorageSystem(foreign);
            }
        }

        internal static BelongsToScenario ConvertToClusterOrVServer(object foreign)
        {
            try
            {
                if (foreign is StorageSystem)
                {
                    return ((StorageSystem)foreign).Cluster;
                }
                else if (foreign is Cluster || foreign is VServer)
                {
                    return (BelongsToScenario)foreign;
                }
                else if (foreign is Volume)
                {
                    // Volume, qtree and lun branches return the VServer itself, so a volume
                    // without one yields null rather than its cluster.
                    return ((Volume)foreign).VServer;
                }
                else if (foreign is Qtree)
                {
                    return ((Qtree)foreign).Volume.VServer;
                }
                else if (foreign is Lun)
                {
                    // The qtree path is tried first; the direct volume path is used when the lun
                    // has no qtree or the qtree's volume has no virtual server.
                    Lun lun = (Lun)foreign;
                    return (lun.Qtree != null ? lun.Qtree.Volume.VServer : null) ?? lun.Volume.VServer;
                }
                else
                {
                    return null;
                }
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the same chains as ConvertToStorageSystem but stops one link earlier; a
        /// StorageSystem or Cluster is not matched and gives null.
        /// </summary>
        internal static Controller ConvertToController(object foreign)
        {
            try
            {
                if (foreign is Controller)
                {
                    return (Controller)foreign;
                }
                else if (foreign is Aggregate)
                {
                    return ((Aggregate)foreign).Controller;
                }
                else if (foreign is Volume)
                {
                    return ((Volume)foreign).Aggregate.Controller;
                }
                else if (foreign is Qtree)
                {
                    return ((Qtree)foreign).Volume.Aggregate.Controller;
                }
                else if (foreign is Lun)
                {
                    return ((Lun)foreign).Volume.Aggregate.Controller;
                }
                else
                {
                    return null;
                }
            }
            catch (NullReferenceException)
            {
                return null;
            }
        }

        internal static BelongsToScenario ConvertToControllerOrStorageSystem(object foreign)
        {
            // For example, a StorageSystem passed here matches none of ConvertToController's
            // types, gets null, and is then returned itself. A Volume with no Aggregate also gets
            // null from the caught exception and, not being a StorageSystem, stays null.
            BelongsToScenario solution = ConvertToController(foreign);
            if (solution == null)
            {
                solution = foreign as StorageSystem;
            }
            return solution;
        }
    }
}

/*
 * Checks and applies drag-and-drop re-parenting in the virtualization tree, then keeps volume
 * junction paths consistent. AttemptMove matches the moved object and its new parent against a
 * fixed sequence of type pairs. It asks the matching IsDropAllowed overload, then either calls the
 * matching Map overload or invokes cancel. When a volume or qtree moves, Map calls RemapSubTree to
 * rewrite the paths of volumes mounted beneath its old path. AttemptMove sets addMessage first so
 * the checks can report why a move was rejected; the public static helpers for renames and subtree
 * queries do not use that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;
using System.Text.RegularExpressions;
using System.Diagnostics;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerPathMover
    {
        /// <summary>
        /// Receives rejection messages for the current AttemptMove. It is replaced on every call
        /// and is not null afterwards, because a null argument is swapped for DoNothingMessenger.
        /// </summary>
        private Action<string> addMessage; 

        /// <summary>
        /// In every branch, position is the object being re-parented and item is its new parent;
        /// for example, position Qtree with item Volume moves the qtree into that volume. Only the
        /// first branch whose types match and whose check passes is applied. A failed check falls
        /// through to the later branches and finally to cancel, which is invoked without a null
        /// check.
        /// </summary>
        public virtual void AttemptMove(object item, object position, Action cancel, Action<string> addMessage)
        {
            this.addMessage = addMessage ?? DoNothingMessenger;
            Trace.TraceInformation("AttemptMove({0}, {1}, ...)", item, position);
            if (position is VServer && item is Cluster
                && IsDropAllowed(position as VServer, item as Cluster))
            {
                Map(position as VServer, item as Cluster);
                return;
            }

            if (position is Volume && item is VServer
                && IsDropAllowed(position as Volume, item as VServer))
            {
                Map(position as Volume, item as VServer);
                return;
            }

            if (position is Volume && item is Volume
                && IsDropAllowed(position as Volume, item as Volume))
            {
                Map(position as Volume, item as Volume);
                return;
            }

            if (position is Volume && item is Qtree
                && IsDropAllowed(position as Volume, item as Qtree))
            {
                Map(position as Volume, item as Qtree);
                return;
            }

            if (position is Qtree && item is Volume
                && IsDropAllowed(position as Qtree, item as Volume))
            {
                Map(position as Qtree, item as Volume);
                return;
            }

            // Pairing a volume with the unassigned placeholder detaches the volume from its
            // VServer, with no check and no path change.
            if (position is Volume && item is VServerUnassigned)
            {
                (position as Volume).VServer = null;
                return;
            }

            // The LUN is what moves, and the item must be a Volume or Qtree; IsLUNDropAllowed
            // rejects any other item.
            if (position is Lun && IsLUNDropAllowed(position as Lun, item))
            {
                Map(position as Lun, item);
                return;
            }

            cancel();
        }

        /// <summary>
        /// Allowed only when the VServer's current cluster differs from the target;
        /// IsDroppedToSameObject is true when the two IDs differ.
        /// </summary>
        private bool IsDropAllowed(VServer vserver, Cluster parentCluster)
        {
            return IsDroppedToSameObject(vserver.Cluster.Identifier, parentCluster.Identifier);
        }

        /// <summary>
        /// Allowed when the volume is unassigned or on another VServer, and only if the target
        /// VServer has no root volume yet, because Map makes this volume that root.
        /// </summary>
        private bool IsDropAllowed(Volume volume, VServer parentVServer)
        {
            // can't drop here due to business rule 6.5
            return (volume.VServer == null || IsDroppedToSameObject(volume.VServer.Identifier, parentVServer.Identifier))
                   && parentVServer.RootVolume == null;
        }

        /// <summary>
        /// Refuses to put a volume under a parent mounted beneath the volume's own path; for
        /// example, moving /a under /a/b is rejected.
        /// </summary>
        private bool IsDropAllowed(Volume volume, Volume parentVolume)
        {

            // can't drop due to business rule 6.4
            if (IsJunctionPathChildOf(parentVolume.JunctionPath, volume.JunctionPath))
                return false;

            return true;
        }

        private bool IsDropAllowed(Volume volume, Qtree parentQtree)
        {
            bool result = true;

            // can't drop due to business rule 6.4
            result &= !IsJunctionPathChildOf(GetJunctionPath(parentQtree), volume.JunctionPath);
            return result;
        }

        /// <summary>
        /// True when the child path is any number of slashes, then the trimmed parent path, a slash
        /// and at least one letter or digit. If the trimmed parent is vol1, /vol1/data matches, but
        /// /vol1 and /vol10/data do not. A null or empty path gives false.
        /// </summary>
        private static bool IsJunctionPathChildOf(string candidateChildPath, string candidateParentPath)
        {
            if (string.IsNullOrEmpty(candidateParentPath) || string.IsNullOrEmpty(candidateChildPath))
                return false;
            return Regex.IsMatch(candidateChildPath, string.Format("^/*{0}/[A-Za-z0-9]+/*", PathTreeNode.TrimPath(candidateParentPath)));
        }

        private void Map(VServer vserver, Cluster parentCluster)
        {
            vserver.Cluster = parentCluster;
        }

        /// <summary>
        /// The volume becomes the VServer's root and is mounted at /.
        /// </summary>
        private void Map(Volume volume, VServer parentVServer)
        {
            volume.JunctionPath = "/";
            parentVServer.RootVolume = volume;
            volume.VServer = parentVServer;
        }

        private void EnsureVolumeVServer(Volume volume, VServer vserver)
        {
            // Business Rule 6.3.2
            if (volume.VServer != vserver)
            {
                volume.VServer = vserver;
            }
        }

        /// <summary>
        /// oldVServer and oldPath are read before anything changes, because RemapSubTree must find
        /// descendants under the previous VServer and path. Descendants are rewritten before the
        /// volume itself, whose exact path the remap pattern does not match. With no VServer on the
        /// new parent, only the VServer reference changes.
        /// </summary>
        private void Map(Volume volume, Volume parentVolume)
        {
            VServer vserver = parentVolume.VServer;
            VServer oldVServer = volume.VServer;

            // Business Rule 6.3.2
            EnsureVolumeVServer(volume, vserver);

            if (vserver != null)
            {
                IEnumerable<Volume> volumes = oldVServer != null ? (IEnumerable<Volume>)oldVServer.Volumes : Enumerable.Empty<Volume>();
                string oldPath = volume.JunctionPath;
                string newPath = AddMappedVolumeCommand.GetVolumeJunctionPathUnderVolume(volume.Name, parentVolume);
                RemapSubTree(volumes, newPath, oldPath);
                volume.JunctionPath = newPath;
            }
        }

        /// <summary>
        /// Same sequence as the volume-parent overload, but the new path is built under the qtree
        /// and the VServer comes from the qtree's volume.
        /// </summary>
        private void Map(Volume volume, Qtree parentQtree)
        {
            VServer vserver = parentQtree.Volume.VServer;
            VServer oldVServer = volume.VServer;

            // Business Rule 6.3.2
            EnsureVolumeVServer(volume, vserver);

            // Map
            if (vserver != null)
            {
                IEnumerable<Volume> volumes = oldVServer != null ? (IEnumerable<Volume>)oldVServer.Volumes : Enumerable.Empty<Volume>();
                string oldPath = volume.JunctionPath;
                string newPath = AddMappedVolumeCommand.GetVolumeJunctionPathUnderQtree(volume.Name, parentQtree);
                RemapSubTree(volumes, newPath, oldPath);
                volume.JunctionPath = newPath;
            }
        }

        /// <summary>
        /// LUN mappings are dropped when the qtree moves to another controller. oldPath is computed
        /// before Volume is reassigned so that it reflects the old parent. A null old volume path
        /// leaves oldPath null, and RemapSubTree then does nothing.
        /// </summary>
        private void Map(Qtree qtree, Volume parentVolume)
        {
            if (qtree.Volume.Aggregate.Controller.Identifier != parentVolume.Aggregate.Controller.Identifier)
            {
                DeleteLunMappings(qtree.Luns);
            }

            VServer oldVServer = qtree.Volume.VServer;
            string oldPath = qtree.Volume.JunctionPath != null ? GetJunctionPath(qtree) : null;
            qtree.Volume = parentVolume;
            string newPath = GetJunctionPath(qtree);
            // Only the volumes mounted through this qtree are moved under its new path.
            if (oldVServer != null)
                RemapSubTree(oldVServer.Volumes, newPath, oldPath);

            // Rehome LUNs in the Qtree to Volume ready for removal from LunGroups etc
            qtree.Luns.ToList().ForEach( lun => lun.Volume = parentVolume);
        }

        private static bool CouldBeMoveOf<TItem, TPosition>(object item, object position)
            where TItem : class
            where TPosition : class
        {
            return item is TItem;
        }

        private static void DoNothingMessenger(string message)
        {
        }

        /// <summary>
        /// Rejects a case-insensitive name clash with another qtree in the target, which is the
        /// only rejection that is reported. It also rejects the qtree's current volume, an
        /// incompatible controller, leaving a VServer for an unassigned volume, and a target
        /// mounted beneath the qtree's path.
        /// </summary>
        private bool IsDropAllowed(Qtree sourceQtree, Volume parentVolume)
        {
            // Can't drop if target has a qtree with same name
            if (parentVolume.Qtrees.Where(q => q.Identifier != sourceQtree.Identifier && String.Compare(q.Name, sourceQtree.Name, true) == 0).Count() > 0)
            {
                addMessage("Qtree with same name already exists.");
                return false;
            }

            return IsDroppedToSameObject(sourceQtree.Volume.Identifier, parentVolume.Identifier)
                && IsValidDrop(sourceQtree.Volume.Aggregate.Controller, parentVolume.Aggregate.Controller)
                && IsMappedToVServer(sourceQtree, parentVolume)
                && !IsJunctionPathChildOf(parentVolume.JunctionPath, GetJunctionPath(sourceQtree));
        }

        /// <summary>
        /// The LUN's current parent is its qtree if it has one, otherwise its volume. The new
        /// parent must differ from it, hold no LUN with the same name, sit on a compatible
        /// controller, and not strip a VServer. Both branches apply these checks.
        /// </summary>
        private bool IsLUNDropAllowed(Lun lun, object droppedItem)
        {
            if (!(droppedItem is Volume) && !(droppedItem is Qtree))
                return false;

            Guid parentId;
            Controller parentController;

            if (droppedItem is Volume)
            {
                parentId = lun.Qtree != null ? lun.Qtree.Identifier : lun.Volume.Identifier;
                parentController = lun.Qtree != null ? lun.Qtree.Volume.Aggregate.Controller : lun.Volume.Aggregate.Controller;
                Volume volume = droppedItem as Volume;

                return !IsDuplicateLunName(lun, volume.Luns)
                        && IsDroppedToSameObject(parentId, volume.Identifier)
                        && IsValidDrop(parentController, volume.Aggregate.Controller)
                        && IsMappedToVServer(lun, volume);
            }
            else
            {
                parentId = lun.Qtree != null ? lun.Qtree.Identifier : lun.Volume.Identifier;
                parentController = lun.Qtree != null ? lun.Qtree.Volume.Aggregate.Controller : lun.Volume.Aggregate.Controller;
                Qtree qtree = droppedItem as Qtree;

                return !IsDuplicateLunName(lun, qtree.Luns)
                        && IsDroppedToSameObject(parentId, qtree.Identifier)
                        && IsValidDrop(parentController, qtree.Volume.Aggregate.Controller)
                        && IsMappedToVServer(lun, qtree);
            }
        }

        /// <summary>
        /// Compares RelativePath case-insensitively and ignores the LUN itself.
        /// </summary>
        private bool IsDuplicateLunName(Lun lun, IEnumerable<Lun> luns)
        {
            if (luns.Where(l => l.Identifier != lun.Identifier && String.Compare(l.RelativePath, lun.RelativePath, true) == 0).Count() > 0)
            {
                addMessage("Lun with same name already exists.");
                return true;
            }
            else
                return false;
        }

        private bool IsDroppedToSameObject(Guid sourceIdentifier, Guid targetIdentifier)
        {
            return !sourceIdentifier.Equals(targetIdentifier);
        }

        /// <summary>
        /// A clustered source requires the target's storage system to be in a cluster containing
        /// the source system. An unclustered source requires the target controller to belong to the
        /// source system.
        /// </summary>
        private bool IsValidDrop(Controller source, Controller target)
        {
            if (source.StorageSystem.Cluster != null)
            {
                if (target.StorageSystem.Cluster == null || !target.StorageSystem.Cluster.StorageSystems.Contains(source.StorageSystem))
                    return false;
            }
            if (source.StorageSystem.Cluster == null)
            {
                if (!source.StorageSystem.Controllers.Contains(target))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects moving from a volume that has a VServer to one that has none. For a LUN moving
        /// into a qtree, the qtree's volume is checked.
        /// </summary>
        private bool IsMappedToVServer(object source, object target)
        {
            if (source is Qtree)
            {
                Qtree sourceQtree = source as Qtree;
                Volume parentVolume = target as Volume;

                if (sourceQtree.Volume.VServer != null && parentVolume.VServer == null)
                    return false;
            }
            else // LUN
            {
                Lun lun = source as Lun;
                Volume parentVolume = (target is Qtree) ? (target as Qtree).Volume : target as Volume;
                if (lun.Volume.VServer != null && parentVolume.VServer == null)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// targetId holds the LUN's current controller and is read before rehoming; mappings are
        /// deleted only when it differs from the new container's controller. Moving into a qtree
        /// also sets Volume so both references agree.
        /// </summary>
        private void Map(Lun lun, object droppedItem)
        {
            Guid targetId = lun.Qtree != null ? lun.Qtree.Volume.Aggregate.Controller.Identifier : lun.Volume.Aggregate.Controller.Identifier; ;
            Guid droppedId = (droppedItem is Volume) ? (droppedItem as Volume).Aggregate.Controller.Identifier : (droppedItem as Qtree).Volume.Aggregate.Controller.Identifier;

            if (droppedItem is Volume)
            {
                lun.Volume = droppedItem as Volume;
                lun.Qtree = null;
            }
            else
            {
                lun.Qtree = droppedItem as Qtree;
                lun.Volume = lun.Qtree.Volume;
            }

            // if same controller, no need to remove mapping
            if (!targetId.Equals(droppedId))
                lun.LunMappings.DeleteAll();
        }

        /// <summary>
        /// Warns once per LUN that has mappings, then deletes those mappings.
        /// </summary>
        private void DeleteLunMappings(IEnumerable<Lun> luns)
        {
            luns.Where(lun => lun.LunMappings.Count > 0).ToList().ForEach(lun =>
                {
                    Notifier.Current.NotifyUser(Message.Level.Warning, "LUN Mapping deleted for {0}", lun.RelativePath);
                    lun.LunMappings.DeleteAll();
                });
        }

        /// <summary>
        /// Replaces the leading old path of each volume mounted below it. The volume at exactly the
        /// old path is untouched because the pattern needs a trailing slash. With trimmed old path
        /// a/b and new path c, /a/b/x becomes /c/x. A null or empty old path changes nothing.
        /// </summary>
        public static void RemapSubTree(IEnumerable<Volume> volumes, string newPath, string oldJunctionPath)
        {
            if (!String.IsNullOrEmpty(oldJunctionPath))
            {
                string oldPathMatch = string.Format("^/*{0}/", PathTreeNode.TrimPath(oldJunctionPath));
                string newPathReplacement = string.Format("/{0}/", PathTreeNode.TrimPath(newPath));
                volumes.Where(v => v.JunctionPath != null && Regex.IsMatch(v.JunctionPath, oldPathMatch)).ToList().ForEach(
                    v => v.JunctionPath = RegexReplace(v.JunctionPath, oldPathMatch, newPathReplacement));
            }
        }

        public static string RegexReplace(string input, string pattern, string replacement)
        {
            return Regex.Replace(input, pattern, replacement);
        }

        /// <summary>
        /// Finds the volumes in the root volume's VServer that are mounted below the qtree or
        /// volume, and replaces the root volume's path prefix with newPath. Any other root type
        /// changes nothing, and the root volume needs a VServer.
        /// </summary>
        public static void RemapSubTree(BelongsToScenario perspectiveRoot, string newPath)
        {
            Volume rootVol = null;
            string junctionPathMatch = null;
            if (perspectiveRoot is Qtree)
            {
                var qtree = perspectiveRoot as Qtree;
                rootVol = qtree.Volume;
                junctionPathMatch = string.Format("^/*{0}/[A-Za-z0-9]+/*", AddMappedVolumeCommand.GetQtreeJunctionPath(qtree));
            }
            else if (perspectiveRoot is Volume)
            {
                rootVol = perspectiveRoot as Volume;
                junctionPathMatch = string.Format("^/*{0}/[A-Za-z0-9]+/*", PathTreeNode.TrimPath(rootVol.JunctionPath));
            }

            if (rootVol != null)
            {
                INotifiableCollection<Volume> volumes = rootVol.VServer.Volumes;
                volumes.Where(v =>
                        v.JunctionPath != null && Regex.IsMatch(v.JunctionPath, PathTreeNode.TrimPath(junctionPathMatch)))
                        .ToList().ForEach(v =>
                        v.JunctionPath = Regex.Replace(v.JunctionPath, string.Format("^/*{0}", rootVol.JunctionPath), newPath));
            }
        }

        /// <summary>
        /// Returns a lazy query, so the result reflects the VServer's volumes when it is
        /// enumerated.
        /// </summary>
        public static IEnumerable<Volume> DetermineSubTree(BelongsToScenario perspectiveRoot)
        {
            Volume rootVol = null;
            string junctionPathMatch = null;
            if (perspectiveRoot is Qtree)
            {
                var qtree = perspectiveRoot as Qtree;
                rootVol = qtree.Volume;
                junctionPathMatch = string.Format("^{0}/[A-Za-z0-9]+/*", AddMappedVolumeCommand.GetQtreeJunctionPath(qtree));
            }
            else if (perspectiveRoot is Volume)
            {
                rootVol = perspectiveRoot as Volume;
                junctionPathMatch = string.Format("^/*{0}/[A-Za-z0-9]+/*", PathTreeNode.TrimPath(rootVol.JunctionPath));
            }

            if (rootVol != null)
            {
                INotifiableCollection<Volume> volumes = rootVol.VServer.Volumes;
                return volumes.Where(v => 
                        v.JunctionPath != null && Regex.IsMatch(v.JunctionPath, junctionPathMatch));
            }
            return Enumerable.Empty<Volume>();
        }

        public static void RenameJunctionPathElement(BelongsToScenario a, Object orig)
        {
            string junctionPath = GetJunctionPath(a);
        }

        public static void RenameJunctionPathElement(Object selectedItem, string oldElementName)
        {
            // find volumes/qtrees in its subtree
            // for each, replace the element name

            IEnumerable<Volume> volumes = null;
            string qtreeJunctionPath = null;
            string oldJunctionPath = null;
            string wildCardNewPath = null;
            if (selectedItem is Volume)
            {
                var volume = (Volume)selectedItem;
                if (!String.IsNullOrEmpty(volume.JunctionPath) && !String.IsNullOrEmpty(volume.Name) && volume.JunctionPath.EndsWith(oldElementName))
                {
                    volumes = volume.VServer.Volumes;
                    oldJunctionPath = volume.JunctionPath;
                    wildCardNewPath = string.Format("/{0}", volume.Name);
                    volume.JunctionPath = Regex.Replace(oldJunctionPath, "/[^/]+/*$", wildCardNewPath);
                }
            }
            else if (selectedItem is Qtree)
            {
                Qtree qtree = (Qtree)selectedItem;
                volumes = qtree.Volume.VServer.Volumes;
                qtreeJunctionPath = AddMappedVolumeCommand.GetQtreeJunctionPath(qtree);
                // this might be confusing, name has already been set to the new name. We need to determine what the old
                // path was for the sake of subtree operations.

                // We do this by taking the path of the containing volume and concatenating it with the old name.
                oldJunctionPath = string.Format("/{0}/{1}", PathTreeNode.TrimPath(qtree.Volume.JunctionPath), PathTreeNode.TrimPath(oldElementName));
                wildCardNewPath = string.Format("/{0}", qtree.Name);
            }
            if (wildCardNewPath != null)
            {
                // For a volume, this gives the same path just assigned; for a qtree, it gives the
                // new qtree path.
                qtreeJunctionPath = Regex.Replace(oldJunctionPath, "/[^/]+/*$", wildCardNewPath);
                RemapSubTree(volumes, qtreeJunctionPath, oldJunctionPath);
            }
        }

        /// <summary>
        /// Null for anything other than a Volume or a Qtree.
        /// </summary>
        public static String GetJunctionPath(BelongsToScenario a)
        {
            if (a is Volume)
                return ((Volume)a).JunctionPath;
            if (a is Qtree)
                return AddMappedVolumeCommand.GetQtreeJunctionPath((Qtree)a);
            return null;
        }

    }
}

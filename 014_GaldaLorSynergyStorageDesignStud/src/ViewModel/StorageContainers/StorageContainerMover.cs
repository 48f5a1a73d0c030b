/*
 * Validates and performs drag-and-drop moves in the storage hierarchy: an Aggregate onto a
 * Controller, a Volume onto an Aggregate, a Qtree onto a Volume, or a Lun onto a Volume or Qtree.
 * AttemptMove takes the first branch whose types match and whose check passes, then reassigns the
 * parent reference; otherwise it invokes the cancel callback. Checks report why a move is refused
 * through the messenger stored for the current call. Moves that change controller delete dependent
 * LUN mappings and, for aggregates and volumes, NFS exports and CIFS shares, warning the user
 * through Notifier.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using Model.Things;
    using UILibrary.Util;

    public class StorageContainerMover
    {
        /// <summary>
        /// Reassigned on every AttemptMove and read by the check methods, so it holds the messenger
        /// of the most recent call.
        /// </summary>
        private Action<string> addMessage;

        public virtual void AttemptMove(object dest, object source, Action cancel, Action<string> addMessage)
        {
            // A null messenger is replaced by a no-op, so the checks can call addMessage without
            // testing it.
            this.addMessage = addMessage ?? DoNothingMessenger;
            Trace.TraceInformation("AttemptMove({0}, {1}, ...)", new[] { dest, source });
            if (source is Aggregate && dest is Controller && IsAggrgateDropAllowed(source as Aggregate, dest as Controller))
            {
                MapAggregateToController(source as Aggregate, dest as Controller);
            }
            else if (source is Volume && dest is Aggregate && IsVolumeDropAllowed(source as Volume, dest as Aggregate))
            {
                MapVolumeToAggregate(source as Volume, dest as Aggregate);
            }
            else if (source is Qtree && dest is Volume && IsQtreeDropAllowed(source as Qtree, dest as Volume))
            {
                MapQtreeToVolume(source as Qtree, dest as Volume);
            }
            else if (source is Lun && IsLUNDropAllowed(source as Lun, dest))
            {
                MapLunToVolumeOrQtree(source as Lun, dest);
            }
            else 
            {
                // Reached both for unsupported type pairs and for failed checks. A failed check
                // may already have posted a message.
                cancel();
            }
        }

        private static bool CouldBeMoveOf<TItem, TPosition>(object item, object position) where TItem : class where TPosition : class
        {
            return item is TItem && FindsParentContainer.GetContext<TPosition>(position) != null;
        }

        private static void DoNothingMessenger(string message)
        {
        }

        /// <summary>
        /// Infinite Volume constituents are checked before name clashes, and the controller tests
        /// at the end post no message.
        /// </summary>
        private bool IsAggrgateDropAllowed(Aggregate sourceAgggreate, Controller targetController)
        {
            if (sourceAgggreate.Volumes.Any(v => v.IsInfiniVolConstituent))
            {
                addMessage("Aggregate with InfiniteVolume constituent can't be moved.");
                return false;
            }

            // The name match ignores case and excludes the aggregate itself by Identifier, e.g.
            // moving "aggr1" to a controller that holds "AGGR1" is refused.
            if (targetController.Aggregates.Where(
                a => a.Identifier != sourceAgggreate.Identifier && string.Compare(a.Name, sourceAgggreate.Name, true) == 0).
                Count() > 0)
            {
                addMessage("Aggregate with same name already exists.");
                return false;
            }

            // IsDroppedToSameObject returns true when the identifiers differ. A drop onto the
            // aggregate's current controller is therefore refused silently.
            return IsDroppedToSameObject(sourceAgggreate.Controller.Identifier, targetController.Identifier)
                && IsValidDrop(sourceAgggreate.Controller, targetController);
        }

        private bool IsVolumeDropAllowed(Volume sourceVolume, Aggregate targetAggregate)
        {
            if (targetAggregate.IsTradVolume)
            {
                addMessage("Can't drag volume to traditional volume.");
                return false;
            }

            if (sourceVolume.Aggregate.IsTradVolume)
            {
                addMessage("Can't drag traditional volume.");
                return false;
            }

            if (sourceVolume.IsInfiniVolConstituent)
            {
                addMessage("Can't drag Infinite Volume constituent.");
                return false;
            }

            // Requires a different aggregate and, through IsValidDrop, a target controller
            // reachable from the source's storage system or cluster.
            return IsDroppedToSameObject(sourceVolume.Aggregate.Identifier, targetAggregate.Identifier)
                && IsValidDrop(sourceVolume.Aggregate.Controller, targetAggregate.Controller);
        }

        private bool IsQtreeDropAllowed(Qtree sourceQtree, Volume targetVolume)
        {
            // Name clashes among the target's qtrees are found case-insensitively, skipping the
            // moved qtree itself.
            if (targetVolume.Qtrees.Where(
                q => q.Identifier != sourceQtree.Identifier && string.Compare(q.Name, sourceQtree.Name, true) == 0).
                Count() > 0)
            {
                addMessage("Qtree with same name already exists.");
                return false;
            }

            if (targetVolume.IsInfiniVolConstituent)
            {
                addMessage("Can't drag qtree to Infinite Volume constituent.");
                return false;
            }

            return IsDroppedToSameObject(sourceQtree.Volume.Identifier, targetVolume.Identifier)
                && IsValidDrop(sourceQtree.Volume.Aggregate.Controller, targetVolume.Aggregate.Controller);
        }

        private bool IsLUNDropAllowed(Lun lun, object droppedItem)
        {
            // Only Volume and Qtree targets are accepted; anything else is refused with no
            // message.
            if (!(droppedItem is Volume) && !(droppedItem is Qtree))
            {
                return false;
            }

            if (droppedItem is Volume)
            {
                // A root volume target skips this block and falls through to the final false,
                // again with no message.
                if (ExtendsVolume.IsRootVolume(droppedItem as Volume) == false)
                {
                    if ((droppedItem as Volume).IsInfiniVolConstituent)
                    {
                        addMessage("Can't drag Lun to Infinite Volume constituent.");
                        return false;
                    }

                    // The source parent is the Lun's Qtree when it has one, otherwise its Volume.
                    // The same rule picks the controller reached through that parent.
                    var sourcobjectIdentifier = lun.Qtree == null ? lun.Volume.Identifier : lun.Qtree.Identifier;
                    var sourceController = lun.Qtree == null ? lun.Volume.Aggregate.Controller : lun.Qtree.Volume.Aggregate.Controller;

                    var volume = droppedItem as Volume;
                    // The duplicate-name check runs first and is the only check here that posts a
                    // message. The && chain stops at the first failure.
                    return !IsDuplicateLunName(lun, volume.Luns)
                        && IsDroppedToSameObject(sourcobjectIdentifier, volume.Identifier)
                        && IsValidDrop(sourceController, volume.Aggregate.Controller);
                }
            }
            else
            {
                var sourcobjectIdentifier = lun.Qtree == null ? lun.Volume.Identifier : lun.Qtree.Identifier;
                var sourceController = lun.Qtree == null ? lun.Volume.Aggregate.Controller : lun.Qtree.Volume.Aggregate.Controller;

                var qtree = droppedItem as Qtree;
                return !IsDuplicateLunName(lun, qtree.Luns)
                    && IsDroppedToSameObject(sourcobjectIdentifier, qtree.Identifier)
                    && IsValidDrop(sourceController, qtree.Volume.Aggregate.Controller);
            }

            return false;
        }

        private bool IsDuplicateLunName(Lun lun, System.Collections.Generic.IEnumerable<Lun> luns)
        {
            // Lun names are compared by RelativePath, ignoring case, and the Lun itself is skipped
            // by Identifier.
            if (luns.Where(
                l => l.Identifier != lun.Identifier && string.Compare(l.RelativePath, lun.RelativePath, true) == 0).
                Count() > 0)
            {
                addMessage("Lun with same name already exists.");
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when the identifiers differ. Callers use it to reject a drop onto the item's
        /// current parent.
        /// </summary>
        private bool IsDroppedToSameObject(System.Guid sourceIdentifier, System.Guid targetIdentifier)
        {
            return !object.Equals(sourceIdentifier, targetIdentifier);
        }

        /// <summary>
        /// If the source storage system is in a cluster, the target's storage system must be in a
        /// cluster that lists the source system. If the source is unclustered, the target
        /// controller must be one of the source system's own controllers.
        /// </summary>
        private bool IsValidDrop(Controller source, Controller target)
        {
            if (source.StorageSystem.Cluster!= null)
            {
                if (target.StorageSystem.Cluster == null
                    || !target.StorageSystem.Cluster.StorageSystems.Contains(source.StorageSystem))
                {
                    return false;
                }
            }

            if (source.StorageSystem.Cluster == null
                && !source.StorageSystem.Controllers.Contains(target))
            {
                return false;
            }

            return true;
        }

        private void MapAggregateToController(Aggregate aggregate, Controller controller)
        {
            // Mappings, exports and shares are cleared only for this aggregate's volumes.
            DeleteLunMappings(aggregate.Volumes.SelectMany(vol => vol.Luns));
            DeleteLunMappings(aggregate.Volumes.SelectMany(vol => vol.Qtrees).SelectMany(qtree => qtree.Luns));
            DeleteNFSExports(aggregate.Volumes.SelectMany(vol => vol.NFSExports));
            DeleteCIFSShare(aggregate.Volumes.SelectMany(vol => vol.CIFSShares));

            // Raid groups and drive assignments are destroyed while the aggregate still belongs to
            // its old controller. The rebuild runs only after the reassignment, so it sees the new
            // controller.
            var aggregateRaidGroupRebuilder = new UILibrary.Util.AggregateRaidGroupRebuilder(aggregate);
            aggregateRaidGroupRebuilder.DestroyAggregateRaidGroupsAndDriveAssignments();
            
            aggregate.Controller = controller;

            aggregateRaidGroupRebuilder.ReBuildAggregateRaidGroup();
        }

        private void MapVolumeToAggregate(Volume volume, Aggregate aggregate)
        {
            // Exports, shares and LUN mappings survive a move between aggregates of the same
            // controller. They are deleted only when the controller changes.
            if (volume.Aggregate.Controller.Identifier != aggregate.Controller.Identifier)
            {
                DeleteLunMappings(volume.Luns);
                DeleteLunMappings(volume.Qtrees.SelectMany(qtree => qtree.Luns));
                DeleteNFSExports(volume.NFSExports);
                DeleteCIFSShare(volume.CIFSShares);
            }

            volume.Aggregate = aggregate;
        }

        private void MapQtreeToVolume(Qtree qtree, Volume volume)
        {
            // Only LUN mappings are cleared for a qtree; its NFS exports and CIFS shares are left
            // alone here.
            if (qtree.Volume.Aggregate.Controller.Identifier != volume.Aggregate.Controller.Identifier)
            {
                DeleteLunMappings(qtree.Luns);
            }

            qtree.Volume = volume;
            // Each Lun in the qtree is pointed at the new volume, so its Volume matches its
            // Qtree's Volume.
            qtree.Luns.ToList().ForEach(lun => lun.Volume = volume);
        }

        private void MapLunToVolumeOrQtree(Lun lun, object droppedItem)
        {
            // Controller identifiers are captured before the Lun is reassigned, because afterwards
            // its parent chain leads to the target.
            var sourcobjectIdentifier = lun.Qtree == null ? lun.Volume.Aggregate.Controller.Identifier
                                                          : lun.Qtree.Volume.Aggregate.Controller.Identifier;
            var targetObjectIdentifier = droppedItem is Volume ? (droppedItem as Volume).Aggregate.Controller.Identifier
                                                               : (droppedItem as Qtree).Volume.Aggregate.Controller.Identifier;
            if (droppedItem is Volume)
            {
                lun.Volume = droppedItem as Volume;
                // A null Qtree marks the Lun as sitting directly in the volume, which is how the
                // source lookups above tell the two cases apart.
                lun.Qtree = null;
            }
            else
            {
                lun.Qtree = droppedItem as Qtree;
                lun.Volume = lun.Qtree.Volume;
            }

            if (!object.Equals(sourcobjectIdentifier, targetObjectIdentifier))
            {
                // This path deletes the mappings without warning the user, unlike
                // DeleteLunMappings.
                lun.LunMappings.DeleteAll();
            }
        }

        private void DeleteLunMappings(System.Collections.Generic.IEnumerable<Lun> luns)
        {
            // Only Luns that have mappings produce a warning. The filtered list is materialised
            // before any mapping is deleted.
            luns.Where(lun => lun.LunMappings.Count > 0).ToList().ForEach(
                lun =>
                {
                    Notifier.Current.NotifyUser(Model.Validation.Message.Level.Warning, "LUN Mapping deleted for {0}", lun.RelativePath);
                    lun.LunMappings.DeleteAll();
                });
        }

        private void DeleteNFSExports(System.Collections.Generic.IEnumerable<NFSExport> nfsExports)
        {
            // Each export is reported with its path and volume name before it is deleted.
            nfsExports.ToList().ForEach(
                nfsExport =>
                {
                    Notifier.Current.NotifyUser(Model.Validation.Message.Level.Warning, "Deleted NFSExport {0} for volume {1}", nfsExport.FullPath, nfsExport.Volume.Name);
                    nfsExport.Delete();
                });
        }

        private void DeleteCIFSShare(System.Collections.Generic.IEnumerable<CIFSShare> cifsShares)
        {
            cifsShares.ToList().ForEach(
                cifs =>
                {
                    Notifier.Current.NotifyUser(Model.Validation.Message.Level.Warning, "Deleted CIFSShare {0} for volume {1}", cifs.FullPath, cifs.Volume.Name);
                    cifs.Delete();
                });
        }
    }
}

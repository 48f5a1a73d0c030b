/*
 * Turns drag-and-drop in a data protection view into SnapMirror or SnapVault relationships in the
 * scenario model. DropCommand runs DropSystem, which checks the dragged item and the drop target
 * with CanDrop (structural compatibility) and CanAddRelationship (duplicate detection). It then
 * opens an undo group and sends the work to the AddRelationship overloads, which are chosen by the
 * runtime types of source and target. The protection type fixed at construction selects labels,
 * name suffixes, DP versus XDP, and whether a qtree drop creates a SnapMirror or a SnapVault.
 * Rejected drops are reported as Notifier warnings rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Clone;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using static GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport.Enums;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    [AutoNotifyPropertyChanged]
    public partial class DataProtectionRelationshipViewModel : IHaveOnPropertyChangedMethod
    {
        #region Private Fields
        /// <summary>
        /// Scenario read and changed by every operation here: its storage systems, clusters, undo
        /// provider and existing SnapMirror/SnapVault objects. It is set once in the constructor.
        /// </summary>
        private readonly ScenarioModel model;
        /// <summary>
        /// Fixed for the lifetime of the view model. It decides which duplicate check runs, the
        /// "_mirror" or "_vault" suffix, DP versus XDP, and whether qtree relationships become
        /// SnapMirror or SnapVault objects.
        /// </summary>
        private readonly DataProtectionType dataProtectionType;
        #endregion

        #region Public Properties
        /// <summary>
        /// Exposes the model's storage systems straight from the model for binding.
        /// </summary>
        public IEnumerable<StorageSystem> StorageSystems { get { return model.StorageSystems; } }

        public IEnumerable<Cluster> Clusters { get { return model.Clusters; } }
        
        /// <summary>
        /// Bound by the view; created in AttachCommand.
        /// </summary>
        public ComposableCommand DragCommand { get; private set; }

        /// <summary>
        /// Bound by the view; each invocation runs DropSystem with the drag-drop parameter.
        /// </summary>
        public ComposableCommand DropCommand { get; private set; }

        /// <summary>
        /// Defaults to true in the constructor; nothing else in this class reads it.
        /// </summary>
        public bool IsClustered { get; set; }

        /// <summary>
        /// Enum name as text for display, e.g. "SnapMirror" or "SnapVault".
        /// </summary>
        public string DataProtectionType
        {
            get
            {
                return dataProtectionType.ToString();
            }
        }
        #endregion

        #region Constructor
        public DataProtectionRelationshipViewModel(ScenarioModel model, DataProtectionType dataProtectionType)
        {
            this.model = model;
            this.dataProtectionType = dataProtectionType;
            IsClustered = true;
            // Commands must exist before the view binds to them. Calling AttachCommand again
            // replaces both command instances.
            AttachCommand();
        }
        #endregion

        #region Public Methods
        public void AttachCommand()
        {
            DragCommand = new ComposableCommand(param => DragSystem(param));
            DropCommand = new ComposableCommand(param => DropSystem(param));
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Starts the drag drop
        /// </summary>
        /// <param name="param">is the data being dragged</param>
        private void DragSystem(object param)
        {
        }

        /// <summary>
        /// Drops the data.
        /// </summary>
        /// <param name="param">is the data being dragged</param>
        private void DropSystem(object param)
        {
            // The command parameter is expected to be the Telerik DragDropParameter describing the
            // drag.
            DragDropParameter data = param as DragDropParameter;
            // Dragged items arrive as a sequence; only the first one is used, at the
            // FirstOrDefault call below.
            IEnumerable<object> sources = data.DraggedItem as IEnumerable<object>;
            var target = data.DroppedItem;
            var collection = data.ItemsSource;
            // Only a completed drop does anything; other drag statuses, or a drop with no dragged
            // items or items source, are ignored.
            if (data.DragStatus == DragStatus.DropComplete && sources != null && collection != null)
            {
                object source = sources.FirstOrDefault();
                // Both gates must pass: CanDrop checks that the item types fit together, and
                // CanAddRelationship rejects an identical existing pair.
                if (CanDrop(source, target) && CanAddRelationship(source, target))
                {
                    // A volume under SnapMirror is accepted on any storage system. Each successful
                    // branch wraps its change in a single named undo group.
                    if ((source is Volume) && (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror))
                    {
                        model.UndoProvider.BeginUndoGroup("snapmirror relationship created");
                        AddRelationship(source as Volume, target);
                        model.UndoProvider.EndUndoGroup();
                        return;
                    }
                    else if ((source is Volume) && (source as Volume).Aggregate.Controller.StorageSystem.IsCMode && (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapVault))
                    {
                        model.UndoProvider.BeginUndoGroup("clustered ONTAP snapvault relationship created");
                        AddRelationship(source as Volume, target);
                        model.UndoProvider.EndUndoGroup();
                        return;
                    }
                    else if ((source is Qtree))
                    {
                        // Qtrees are handled for both protection types; the undo label becomes
                        // "snapmirror relationship created" or "snapvault relationship created".
                        string msgDetail = dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror ? "snapmirror" : "snapvault";
                        model.UndoProvider.BeginUndoGroup(string.Format("{0} relationship created", msgDetail));
                        AddRelationship(source as Qtree, target);
                        model.UndoProvider.EndUndoGroup();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the model to create data protection relationship between volumes
        /// </summary>
        /// <param name="draggedVolume">the source volume user is dragging</param>
        /// <param name="droppedItem">destination volume user has dropped</param>
        private void AddRelationship(Volume draggedVolume, object droppedItem)
        {
            // The Shift state is read at drop time. It switches volume-onto-volume drops to a
            // qtree destination and is the only way a volume dropped on a qtree does anything.
            bool isShiftKeyPressed = Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);

            if ((droppedItem is VServer))
            {
                AddRelationship(draggedVolume, droppedItem as VServer);
            }
            else if ((droppedItem is Aggregate))
            {
                AddRelationship(draggedVolume, droppedItem as Aggregate);
            }
            else if (droppedItem is Volume)
            {
                // With Shift, a new qtree is made inside the target volume. Without Shift, a
                // volume-level relationship is built.
                if (isShiftKeyPressed)
                {
                    AddNonQtreeRelationship(draggedVolume, droppedItem as Volume);
                }
                else
                {
                    AddRelationship(draggedVolume, droppedItem as Volume);
                }
            }
            else if (droppedItem is Qtree)
            {
                // A volume dropped on a qtree without Shift is ignored.
                if (isShiftKeyPressed)
                {
                    AddNonQtreeRelationship(draggedVolume, droppedItem as Qtree);
                }
            }
        }

        /// <summary>
        /// Updates the model to create data protection relationship between qtrees
        /// </summary>
        /// <param name="draggedQtree">the source qtree user is dragging</param>
        /// <param name="droppedItem">destination qtree user has dropped</param>
        private void AddRelationship(Qtree draggedQtree, object droppedItem)
        {
            // A qtree dropped on a volume gets a cloned destination qtree; a qtree dropped on a
            // qtree links the two directly. Other targets are ignored.
            if ((droppedItem is Volume))
            {
                AddRelationship(draggedQtree, droppedItem as Volume);
            }
            else if ((droppedItem is Qtree))
            {
                AddRelationship(draggedQtree, droppedItem as Qtree);
            }
        }

        /// <summary>
        /// Updates the model to create data protection relationship between vserver and volume.
        /// This function creates a new volume in destination vserver.
        /// </summary>
        /// <param name="sourceVolume">source volume</param>
        /// <param name="targetVserver">destination vserver</param>
        private void AddRelationship(Volume sourceVolume, VServer targetVserver)
        {
            // Defaults give a DP relationship to "<name>_mirror". XDP and "_vault" apply only to
            // SnapVault from a volume that belongs to a vserver, e.g. vol1 becomes vol1_vault.
            string relationshipType = "DP";
            string targetVolumeName = sourceVolume.Name + "_mirror";
            if (sourceVolume.VServer != null && dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapVault)
            {
                relationshipType = "XDP";
                targetVolumeName = sourceVolume.Name + "_vault";
            }

            Volume targetVolume = null;
            if (sourceVolume is InfiniteVolume)
            {
                // An Infinite Volume may only be mirrored to a vserver in another cluster.
                var ovRequestContext = sourceVolume.VServer.Cluster == targetVserver.Cluster;

                if (ovRequestContext)
                {
                    Notifier.Current.NotifyUser(Message.Level.Warning, "snapmirror for Infinite Volume not allowed within same cluster");
                    return;
                }

                // The target vserver must hold no Infinite Volume and no FlexVol other than its
                // own root volume.
                var overlappedVolume = targetVserver.Volumes.Any(v => v is InfiniteVolume) || targetVserver.Volumes.Any(v => v.Type == Volume.VolumeType.FlexVol && v != v.VServer.RootVolume);

                if (overlappedVolume)
                {
                    Notifier.Current.NotifyUser(Message.Level.Warning, "target vserver should not have infinite volume or flex volume");
                    return;
                }

                // The destination is built at zero size and then given the source's provisioned
                // size; the SnapMirror below then links it to the source.
                targetVolume = new InfiniteVolumeBuilder(targetVserver).BuildInfiniteVolume(new TiB(0), targetVolumeName).InfiniteVolume;
                targetVolume.ProvisionedSize_Bytes = sourceVolume.ProvisionedSize_Bytes;
            }
            else
            {
                // Name clash within the target vserver aborts before anything is created.
                if (targetVserver.Volumes.Any(v => v.Name == targetVolumeName))
                {
                    Notifier.Current.NotifyUser(Message.Level.Warning, "volume with same name already exists in destination vserver; not adding relationship");
                    return;
                }

                if (targetVserver.Volumes.Any(v => v is InfiniteVolume))
                {
                    Notifier.Current.NotifyUser(Message.Level.Warning, "target vserver should not have infinite volume");
                    return;
                }
                
                // Cloning, renaming and re-homing happen inside this undo group wrapper's scope.
                using (var undoGroup = UndoGroupWrapperFactory.GetUndoGroupWrapper(sourceVolume, "creating destination volume in SnapVault relationship"))
                {
                    // The clone starts on the source's aggregate, which is why its cluster is
                    // compared with the target vserver's below.
                    targetVolume = GaldaLor.Synergy.Model.Clone.ExtendsVolume.Clone(sourceVolume);
                    targetVolume.Name = targetVolumeName;
                    targetVolume.VServer = targetVserver;

                    // Across clusters, the first aggregate of the target vserver that passes
                    // MatchingAggregate is used. If none passes, the clone is deleted and no
                    // relationship is made.
                    if (targetVolume.Aggregate.Controller.StorageSystem.Cluster != targetVserver.Cluster)
                    {
                        var targetAggrList = ExtendsVServer.GetVServerAggregateList(targetVserver);
                        var matchedAggrList = targetAggrList.Where(aggr => MatchingAggregate(targetVolume, aggr));
                        var matchedAggr = matchedAggrList.FirstOrDefault();
                        if (matchedAggr == null)
                        {
                            Notifier.Current.NotifyUser(Message.Level.Warning, "target vserver does not have aggegates which have enough space to create the destination volume; not adding relationship");
                            targetVolume.Delete();
                            return;
                        }
                        targetVolume.Aggregate = matchedAggr;
                    }
                }
            }

            // Links source and new destination as a VSM relationship of type DP or XDP, as chosen
            // above.
            var snapmirror = new SnapMirror
                             {
                                 RelationshipType = relationshipType,
                                 Source = sourceVolume,
                                 Destination = targetVolume,
                                 Type = SnapMirror.SnapMirrorType.VSM
                             };
        }

        /// <summary>
        /// An aggregate qualifies when its platform version parses to at least "8.2" (e.g. "8.1"
        /// fails) and its free usable capacity exceeds the volume's consumed size converted from
        /// bytes to KiB and cast to GiB.
        /// </summary>
        private bool MatchingAggregate(Volume targetVolume, Aggregate aggr)
        {
            return OntapVersion.FromVersionString(aggr.Controller.StorageSystem.BoundPlatformIfKnown.Version) >= OntapVersion.FromVersionString("8.2") && 
                aggr.DetermineAggregateFreeUsableCapacity(true).Value > ((GiB)KiB.ByteValueToKiB((long)targetVolume.GetVolumeConsumedSize())).Value;
        }

        /// <summary>
        /// Create relationship between a volume and an aggregate. The class creates a new volume in destination aggregate and
        /// creates a volume relationship between this newly created volume and the source volume.
        /// </summary>
        /// <param name="sourceVolume">source volume</param>
        /// <param name="targetAggregate">target aggregate</param>
        private void AddRelationship(Volume sourceVolume, Aggregate targetAggregate)
        {
            // Always uses the "_mirror" suffix and, further down, DP, whatever the protection
            // type.
            var targetVolumeName = sourceVolume.Name + "_mirror";
            if (
                targetAggregate.Volumes.Where(v => v.Name == targetVolumeName).Count() > 0)
            {
                Notifier.Current.NotifyUser(Message.Level.Warning, "volume with same name already exists in destination aggregate; not adding relationship");
                return;
            }

            // The clone is moved to the target aggregate and renamed.
            var targetVolume = GaldaLor.Synergy.Model.Clone.ExtendsVolume.Clone(sourceVolume);
            targetVolume.Aggregate = targetAggregate;
            targetVolume.Name = targetVolumeName;
            // ToList takes a snapshot so deleting qtrees does not change the sequence being
            // iterated. The destination volume starts with no qtrees.
            targetVolume.Qtrees.ToList().ForEach(qtree => qtree.Delete());

            // The source's vserver is reused only when the target aggregate is in the same
            // cluster; otherwise no vserver is assigned here.
            if(sourceVolume.VServer != null)
            {
                var sourceCluster = sourceVolume.VServer.Cluster;
                var targetCluster = targetAggregate.Controller.StorageSystem.Cluster;
                if (sourceCluster == targetCluster)
                {
                    targetVolume.VServer = sourceVolume.VServer;
                }
            }         
            var snapmirror = new SnapMirror
                             {
                                 Source = sourceVolume,
                                 Destination = targetVolume,
                                 Type = SnapMirror.SnapMirrorType.VSM,
                                 RelationshipType = "DP"
                             };
        }

        /// <summary>
        /// Create data protection relationship between volumes
        /// </summary>
        /// <param name="sourceVolume">source volume</param>
        /// <param name="targetVolume">target volume</param>
        private void AddRelationship(Volume sourceVolume, Volume targetVolume)
        {
            // Checks run in order: mixed Infinite/Flex pair, same-cluster Infinite pair, then
            // existing identical relationship. The first one that matches warns and leaves the
            // model unchanged.
            var relationshipType = "DP";

            // A lazy query, evaluated only when Any() is called in the third check.
            var existingRelatioships = targetVolume.Model.OfType<SnapMirror>().Where(
                s => s.Destination == targetVolume && s.Source == sourceVolume);

            if ((sourceVolume is InfiniteVolume) && (!(targetVolume is InfiniteVolume))
                || (!(sourceVolume is InfiniteVolume) && targetVolume is InfiniteVolume))
            {
                Notifier.Current.NotifyUser(Message.Level.Warning, "both source and destination should be either flex volume or infinite volume");
            }
            else if (sourceVolume is InfiniteVolume && targetVolume is InfiniteVolume
                && sourceVolume.VServer.Cluster == targetVolume.VServer.Cluster)
            {
                Notifier.Current.NotifyUser(Message.Level.Warning, "snapmirror for Infinite Volume not allowed within same cluster");
            }
            else if (existingRelatioships.Any())
            {
                Notifier.Current.NotifyUser(Message.Level.Warning, "relationship already exists");
            }
            else
            {
                //Remove snapvault relationships 
                var snapvaultRelationships = new List<SnapMirror>(
                    targetVolume.Model.OfType<SnapMirror>().Where(s => s.Destination == targetVolume && s.Type == SnapMirror.SnapMirrorType.QSM)
                    );
                foreach (var snapvaultRelationship in snapvaultRelationships)
                {
                    snapvaultRelationship.Delete();
                }

                //To check whether a volume is being used as destination in another relationship
                if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapVault &&
                    targetVolume.Model.OfType<SnapMirror>().
                    Where(s => s.Destination == targetVolume && "XDP".Equals(s.RelationshipType)).Any())
                {
                    Notifier.Current.NotifyUser(Message.Level.Warning, "A volume can be the destination for one vault relationship only. However, that same volume can be the source for other relationships.");
                    return;
                }
                // Sets the destination volume's "guarantee" option to "none" before the
                // relationship is created.
                targetVolume.Options["guarantee"] = "none";

                // XDP only for SnapVault from a volume in a vserver; otherwise it stays DP.
                if (sourceVolume.VServer != null && dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapVault)
                {
                    relationshipType = "XDP";
                }

                var snapmirror = new SnapMirror
                                 {
                                     RelationshipType = relationshipType,
                                     Source = sourceVolume,
                                     Destination = targetVolume,
                                     Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.VSM
                                 };
            }
        }

        /// <summary>
        /// Create data protection relationship between qtrees
        /// </summary>
        /// <param name="sourceQTree">source qtree</param>
        /// <param name="targetVolume">target volume</param>
        private void AddRelationship(Qtree sourceQTree, Volume targetVolume)
        {
            // Destination qtree name is the source name plus a suffix, e.g. q1 becomes q1_mirror,
            // or q1_vault for SnapVault.
            string targetQtreeName = sourceQTree.Name + "_mirror";

            //qtree name will be updated as per destination volume
            if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapVault)
            {
                targetQtreeName = sourceQTree.Name + "_vault";
            }

            // An existing qtree with that name in the target volume aborts the operation.
            if (targetVolume.Qtrees.Where(q => q.Name == targetQtreeName).Count() > 0)
            {
                Notifier.Current.NotifyUser(Message.Level.Warning, "destination qtree already exists; not adding relationship");
                return;
            }

            // The clone is renamed and moved into the target volume before it is linked.
            var targetQtree = ExtendsQtree.Clone(sourceQTree);
            targetQtree.Name = targetQtreeName;
            targetQtree.Volume = targetVolume;

            // SnapMirror produces a QSM SnapMirror; SnapVault produces a SnapVault object between
            // the same qtrees.
            if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror)
            {
                //create snapmirror relationship between qtrees
                var snapmirror = new SnapMirror
                {
                    Source = sourceQTree,
                    Destination = targetQtree,
                    Type = SnapMirror.SnapMirrorType.QSM
                };
            }
            else
            {
                //create snapvault relationship between qtrees
                var snapvault = new SnapVault
                {
                    Source = sourceQTree,
                    Destination = targetQtree
                };
            }
        }

        /// <summary>
        /// Create data protection relationship between qtrees
        /// </summary>
        /// <param name="sourceQTree">source qtree</param>
        /// <param name="targetQtree">target qtree</param>
        private void AddRelationship(Qtree sourceQTree, Qtree targetQtree)
        {
            // No name or existence checks here; the two existing qtrees are linked directly.
            if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror)
            {
                //create snapmirror relationship between qtrees
                var snapmirror = new SnapMirror
                                 {
                                     Source = sourceQTree,
                                     Destination = targetQtree,
                                     Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.QSM
                                 };
            }
            else
            {
                //create snapvault relationship between qtrees
                var snapvault = new SnapVault
                                {
                                    Source = sourceQTree,
                                    Destination = targetQtree
                                };
            }
        }

        /// <summary>
        /// Create data protection relationship between volumes irrespective of the qtrees
        /// </summary>
        /// <param name="sourceVolume">source volume</param>
        /// <param name="targetVolume">target volume</param>
        private void AddNonQtreeRelationship(Volume sourceVolume, Volume targetVolume)
        {
            // A new qtree is always created, e.g. source vol1 gives qtree_vol1_mirror. A
            // relationship is added only under SnapMirror, so with SnapVault the qtree is created
            // with no relationship.
            var targetQtree = new Qtree { Volume = targetVolume, Name = "qtree_" + sourceVolume.Name + "_mirror" };

            if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror)
            {
                //create snapmirror relationship between volume and qtree
                var snapmirror = new SnapMirror
                {
                    Source = sourceVolume,
                    Destination = targetQtree,
                    Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.QSM
                };
            }
        }

        /// <summary>
        /// Create data protection relationship between volumes irrespective of the qtrees
        /// </summary>
        /// <param name="sourceVolume">source volume</param>
        /// <param name="targetQtree">target qtree</param>
        private void AddNonQtreeRelationship(Volume sourceVolume, Qtree targetQtree)
        {
            // Only SnapMirror acts. Existing QSM relationships for this exact pair are gathered
            // into a list, deleted, and then replaced by a new QSM.
            if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror)
            {
                //remove snapvault relationship if volume is switching from snapvault to snap mirror
                var snapvaultRelationships = new List<SnapMirror>(
                    targetQtree.Model.OfType<SnapMirror>().Where(s => s.Destination == targetQtree && s.Source == sourceVolume && s.Type == SnapMirror.SnapMirrorType.QSM)
                    );
                foreach (var snapvaultRelationship in snapvaultRelationships)
                {
                    snapvaultRelationship.Delete();
                }

                //create snapmirror relationship between volume and qtree
                var snapmirror = new SnapMirror
                {
                    Source = sourceVolume,
                    Destination = targetQtree,
                    Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.QSM
                };
            }
        }

        /// <summary>
        /// This function verifies whether the source and destination volumes are valid for drag-drop operation
        /// </summary>
        /// <param name="source">source volume</param>
        /// <param name="dest">destination volume</param>
        /// <returns>true if the source and destination volumes are of same volume type else false</returns>
        private bool CanDrop(object source, object dest)
        {
            // Volume onto vserver or volume uses the typed overloads, and volume onto aggregate
            // compares aggregates. Volume onto qtree, and qtree onto qtree or volume, are always
            // allowed; every other pair is refused.
            if (source is Volume && dest is VServer)
            {
                return CanDrop(source as Volume, dest as VServer);
            }
            if (source is Volume && dest is Volume)
            {
                return CanDrop(source as Volume, dest as Volume);
            }
            else if (source is Volume && dest is Aggregate)
            {
                // Compares the source volume's own aggregate with the target aggregate.
                return CanDrop((source as Volume).Aggregate, (Aggregate)dest);
            }
            else if (source is Volume && dest is Qtree)
            {
                return true;
            }
            else if (source is Qtree)
            {
                if (dest is Qtree || dest is Volume)
                {
                    return true;
                }
            }
            return false;
        }

        private bool CanAddRelationship(object source, object target)
        {
            // SnapMirror checks existing SnapMirrors. For SnapVault, a non-clustered source checks
            // SnapVault objects, while a clustered source checks SnapMirror objects, because
            // clustered vaults are created as XDP SnapMirrors.
            if (dataProtectionType == ViewModelSupport.Enums.DataProtectionType.SnapMirror)
            {
                return CanAddSnapMirrorRelationship(source, target);
            }
            if ((source is Volume && !((source as Volume).Aggregate.Controller.StorageSystem.IsCMode)) ||
                (source is Qtree && !((source as Qtree).Volume.Aggregate.Controller.StorageSystem.IsCMode)))
            {
                return CanAddSnapVaultRelationship(source, target);
            }
            return CanAddClusteredSnapVaultRelationship(source, target);

        }

        private bool CanAddSnapMirrorRelationship(object source, object target)
        {
            // Only an exact source and destination match counts as a duplicate.
            var existingSnapmirror = model.OfType<SnapMirror>().Where(
                snapMirror => snapMirror.Source == source && snapMirror.Destination == target
                              ).FirstOrDefault();

            if (existingSnapmirror != null)
            {
                // Opens and disposes an undo group wrapper labelled with the pair, then refuses
                // the drop.
                using (var undoGroup = UndoGroupWrapperFactory.GetUndoGroupWrapper(source as BelongsToScenario, "avoided duplicating {0}-{1} snapmirror relationship ", source, target))
                {

                }
                return false;
            }
            return true;
        }

        private bool CanAddSnapVaultRelationship(object source, object target)
        {
            var existingSnapvault = model.OfType<SnapVault>().Where(
                snapVault => snapVault.Source == source && snapVault.Destination == target
                              ).FirstOrDefault();

            if (existingSnapvault != null)
            {
                using (var undoGroup = UndoGroupWrapperFactory.GetUndoGroupWrapper(source as BelongsToScenario, "avoided duplicating {0}-{1} snapvault relationship ", source, target))
                {

                }
                return false;
            }
            return true;
        }

        private bool CanAddClusteredSnapVaultRelationship(object source, object target)
        {
            // Clustered vaults are stored as SnapMirror objects, so those are what is searched.
            var existingSnapvault = model.OfType<SnapMirror>().Where(
                snapVault => snapVault.Source == source && snapVault.Destination == target
                              ).FirstOrDefault();

            if (existingSnapvault != null)
            {
                using (var undoGroup = UndoGroupWrapperFactory.GetUndoGroupWrapper(source as BelongsToScenario, "avoided duplicating {0}-{1} clustered snapvault relationship ", source, target))
                {

                }
                return false;
            }
            return true;
        }

        private bool CanDrop(Aggregate source, Aggregate dest)
        {
            if (source == null || dest == null)
            {
                return false;
            }
            // Both aggregates must be traditional or both must not be; a traditional to
            // non-traditional drop is refused. A missing aggregate also refuses.
            return (source.IsTradVolume && dest.IsTradVolume) || (!source.IsTradVolume && !dest.IsTradVolume);
        }

        private bool CanDrop(Volume source, Volume dest)
        {
            if (source == null || dest == null)
            {
                return false;
            }
            // Two Infinite Volumes skip the aggregate comparison. Any other pair, including a
            // mixed one, depends on the aggregates; a mixed pair that gets through is warned about
            // later in AddRelationship.
            if (source is InfiniteVolume && dest is InfiniteVolume)
            {
                return true;
            }
            return CanDrop(source.Aggregate, dest.Aggregate);
        }

        private bool CanDrop(Volume source, VServer dest)
        {
            // Any non-null pair is accepted; vserver-specific checks run later in
            // AddRelationship(Volume, VServer).
            if (source == null || dest == null)
            {
                return false;
            }
            return true;
        }


        #endregion
    }
}

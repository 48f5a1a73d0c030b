/*
 * Opens an editor on a new volume mounted under a parent volume, under a qtree, or as a VServer's
 * root volume, and builds the junction paths and default vol names for it. CanExecute accepts a
 * Volume or a Qtree, and accepts a VServer only while it has no root volume or its root volume has
 * no Model. Each AddMappedVolume overload finds the VServer, a name, a junction path and the first
 * listed aggregate (none without a cluster). It then gives the Navigator a creation delegate and a
 * delegate that applies those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [UndoRedoSupport]
    public class AddMappedVolumeCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return (Navigator != null &&
                (parameter is Volume || parameter is Qtree
                    || (parameter is VServer && (((VServer)parameter).RootVolume == null || ((VServer)parameter).RootVolume.Model == null))
                // adding to the vserver is only allowed if no root volume has been selected yet or if the RootVolume is in an
                // orphan state during cancelling an add operation
                ));
        }

        [UndoRedo]
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            if (parameter is Volume)
            {
                AddMappedVolume((Volume)parameter);
            }
            else if (parameter is Qtree)
            {
                AddMappedVolume((Qtree)parameter);
            }
            else if (parameter is VServer)
            {
                AddMappedVolume((VServer)parameter);
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "add mapped volume";
        }

        [UndoRedo]
        private void AddMappedVolume(Volume parentVolume)
        {            
            VServer newVolVserver = parentVolume.VServer;
            // The junction path is built from the name, so the name has to be settled before the
            // path.
            string newVolName = DetermineNewVolName(newVolVserver);
            string newVolJunctionPath = GetVolumeJunctionPathUnderVolume(newVolName, parentVolume);

            // Without a cluster the volume gets no aggregate; otherwise it gets the first
            // aggregate the VServer lists, or null when the list is empty.
            Aggregate newVolInitialAggregate = (newVolVserver.Cluster == null ) ? null : newVolVserver.GetVServerAggregateList().FirstOrDefault();

            if (newVolName == null)
            {
                newVolName = (newVolInitialAggregate != null)
                    ? newVolInitialAggregate.Controller.DetermineNewVolName()
                    : DetermineNewVolName(newVolVserver);
            }

            // The as-cast leaves vserverNavigator null for any other navigator type, and then the
            // handler hookup and the selection below are skipped.
            VServersListViewModel vserverNavigator = Navigator as VServersListViewModel;
            // The creation delegate sets the aggregate, VServer and name; the apply delegate sets
            // the aggregate and VServer again and adds the junction path.
            Navigator.SwitchToEditorWithNew<Volume, VolumeDetailsViewModel>(
                volume => new VolumeDetailsViewModel(volume), () => new Volume { Aggregate = newVolInitialAggregate, VServer = newVolVserver, Name = newVolName },
                v =>
                {
                    v.Aggregate = newVolInitialAggregate;
                    v.VServer = newVolVserver;
                    v.JunctionPath = newVolJunctionPath;

                    if (vserverNavigator != null)
                    {
                        // This subscribes the list's OnPathContributorPropertyChanged handler to
                        // the volume's later property changes, then selects the volume in the
                        // list.
                        v.PropertyChanged += vserverNavigator.OnPathContributorPropertyChanged;
                        vserverNavigator.SelectedItem = v;
                    }
                });
        }

        public static string GetVolumeJunctionPathUnderVolume(string childVolumeName, Volume parentVolume)
        {
            // When TrimPath returns null or empty, the child is placed directly under the slash,
            // for example /vol3; otherwise it goes under the trimmed parent path, as in
            // /trimmed-parent/vol3.
            string separator = PathTreeNode.TrimPath(parentVolume.JunctionPath);
            return String.IsNullOrEmpty(separator) ? String.Format("/{0}", childVolumeName) :
                String.Format("/{0}/{1}", separator, childVolumeName);
        }

        public static string GetVolumeJunctionPathUnderQtree(string volumeName, Qtree q)
        {
            // This joins the trimmed volume path, the trimmed qtree name and the new volume name
            // behind a leading slash, with no special case for an empty part.
            return String.Format("/{0}/{1}/{2}", PathTreeNode.TrimPath(q.Volume.JunctionPath),
                PathTreeNode.TrimPath(q.Name), volumeName);
        }

        public static string GetQtreeJunctionPath(Qtree q)
        {
            // This uses the same layout as the path for a volume under a qtree, without the
            // trailing volume name.
            return String.Format("/{0}/{1}", PathTreeNode.TrimPath(q.Volume.JunctionPath), PathTreeNode.TrimPath(q.Name));
        }

        [UndoRedo]
        private void AddMappedVolume(Qtree q)
        {
            VServer newVolVserver = q.Volume.VServer;
            string newVolName = DetermineNewVolName(newVolVserver);
            string newVolJunctionPath = GetVolumeJunctionPathUnderQtree(newVolName, q);

            Aggregate newVolInitialAggregate = (newVolVserver.Cluster == null) ? null : newVolVserver.GetVServerAggregateList().FirstOrDefault();

            if (newVolName == null)
            {
                newVolName = (newVolInitialAggregate != null) ? newVolInitialAggregate.Controller.DetermineNewVolName()
                    : DetermineNewVolName(newVolVserver);
            }

            // Unlike the parent-volume variant, this one does not subscribe the list's handler or
            // change the selection.
            Navigator.SwitchToEditorWithNew<Volume, VolumeDetailsViewModel>(
                volume => new VolumeDetailsViewModel(volume), () => new Volume { Aggregate = newVolInitialAggregate, VServer = newVolVserver, Name = newVolName },
                v =>
                {
                    v.Aggregate = newVolInitialAggregate;
                    v.VServer = newVolVserver;
                    v.JunctionPath = newVolJunctionPath;
                });
        }

        [UndoRedo]
        private void AddMappedVolume(VServer vserver)
        {
            string newVolName = DetermineNewVolName(vserver);
            // The new root volume is mounted at the slash.
            string newVolJunctionPath = "/";

            Aggregate newVolInitialAggregate = (vserver.Cluster == null) ? null : vserver.GetVServerAggregateList().FirstOrDefault();

            if (newVolName == null)
            {
                newVolName = (newVolInitialAggregate != null) ? newVolInitialAggregate.Controller.DetermineNewVolName()
                    : DetermineNewVolName(vserver);
            }

            Navigator.SwitchToEditorWithNew<Volume, VolumeDetailsViewModel>(
                volume => new VolumeDetailsViewModel(volume), () => new Volume { Aggregate = newVolInitialAggregate, VServer = vserver, Name = newVolName },
                v =>
                {   
                    v.Aggregate = newVolInitialAggregate;
                    v.VServer = vserver;
                    // The root volume is set before its path, so the vserver's tree, which keeps
                    // a volume at "/" only while it is the root, still lists it when the path
                    // change is announced.
                    vserver.RootVolume = v;
                    v.JunctionPath = newVolJunctionPath;
                });
        }

        public static string DetermineNewVolName(VServer vserver)
        {
            // The VServer's volumes serve as both lists, so counting starts at the number of
            // volumes it already has, and duplicates are checked against that same set.
            return DetermineNewVolName(vserver.Volumes, vserver.Volumes);
        }

        public static string DetermineNewVolName(Controller controller)
        {
            // The start number counts the volumes across all of the controller's aggregates, but
            // duplicates are checked only against controller.Volumes.
            return DetermineNewVolName(controller.Aggregates.SelectMany(a => a.Volumes), controller.Volumes);
        }

        public static string DetermineNewVolName(IEnumerable<Volume> allExistingVolumes, 
            IEnumerable<Volume> localExistingVolumes)
        {
            // Three existing volumes give vol3 as the first try; if vol3 is taken in the local
            // list, the loop tries vol4 and so on, comparing names with ordinal equality.
            int cnt = allExistingVolumes.Count();

            string vName = string.Format("vol{0}", cnt);

            while (IsDuplicatedVolumeName(localExistingVolumes, vName))
            {
                cnt++;
                vName = string.Format("vol{0}", cnt);
            }

            return vName;
        }

        //check whether the default generated vol name in the VS already exist in the model or not
        public static bool IsDuplicatedVolumeName(IEnumerable<Volume> existingVolumes, string volName)
        {
            // A null list counts as holding no duplicates.
            if (existingVolumes != null)
            {
                bool exist = (existingVolumes.Where(v => v.Name == volName).FirstOrDefault() != null);
                //volume contains infinovolconstituent, the infinite volume name should be taken into consideration,otherwise throws error
                if (exist == true) return (true);
            }
            return (false);
        }
    }
}

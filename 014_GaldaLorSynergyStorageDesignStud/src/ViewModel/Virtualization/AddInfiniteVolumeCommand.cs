/*
 * Decides whether an infinite volume may be added to a VServer, opens an editor on one built for
 * it, and generates free names of the form InfiniVol plus a number. CanAddInfiniteVolume needs a
 * cluster-type VServer that has a Cluster and has no infinite volume or non-root FlexVol. Every
 * node found for it must also report a positive maximum data constituent size. AddInfiniteVolume
 * prepares a builder, a name and a floored maximum size, then lets the Navigator build the volume
 * and attach it to the VServer.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [UndoRedoSupport]
    public class AddInfiniteVolumeCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            var vserver = parameter as VServer;
            return (Navigator != null && CanAddInfiniteVolume(vserver));
        }

        public static bool CanAddInfiniteVolume(VServer vserver)
        {
            // The Any test rejects a VServer that already has an infinite volume, or any FlexVol
            // other than its own root volume; a VServer holding only its root FlexVol still
            // qualifies.
            return (vserver != null
                && vserver.Cluster != null
                && !vserver.Volumes.Any(v => v is InfiniteVolume || (v.Type == Volume.VolumeType.FlexVol && v != v.VServer.RootVolume))
                && VServerSupportInfiniteVolume(vserver) );
        }


        private static bool VServerSupportInfiniteVolume(VServer vserver)
        {
            if ( vserver.VserverType == VServerType.cluster )
            {
                var nodes = vserver.FindAllNodes();
                // nodes.Any() guards the Min call, which throws on an empty sequence; Min above
                // zero then means every node reports a positive maximum constituent size.
                return nodes.Any()
                    && nodes.Min(n => n.GetMaxDataConstituentSize()) > 0;
            }
            return false;
        }

        [UndoRedo]
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            VServer vserver = parameter as VServer;
            AddInfiniteVolume(vserver);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add infinite volume to {0}", parameter);
        }

        [UndoRedo]
        private void AddInfiniteVolume(VServer vserver)
        {
            InfiniteVolumeBuilder infBuilder = new InfiniteVolumeBuilder(vserver);
            string newVolName = DetermineNewVolName(vserver.Model);

            Navigator.SwitchToEditorWithNew<InfiniteVolume, InfiniteVolumeDetailsViewModel>(
                volume => new InfiniteVolumeDetailsViewModel(volume),
                () => infBuilder.BuildInfiniteVolume(DetermineMaxSize(vserver), newVolName).InfiniteVolume,
                v => { v.VServer = vserver; });
        }
        public static string DetermineNewVolName(IModel model)
        {


            IEnumerable<Volume> existingVolumes = model.OfType<Volume>();

            // The search starts at the number of infinite volumes already in the model but checks
            // names against every volume, so with two infinite volumes and a plain volume named
            // InfiniVol2 the result is InfiniVol3.
            return DetermineNewVolName(existingVolumes, 
                existingVolumes.OfType<InfiniteVolume>().Count());
        }

        private static string BuildName (int numberOfVolume)
        {
            return string.Format("InfiniVol{0}", numberOfVolume);
        }

        public static string DetermineNewVolName(IEnumerable<Volume> localExistingVolumes, int startCount = 0)
        {

            int cnt = startCount;
            string vName = BuildName(cnt);

            // The counter climbs until a name is free; string == is ordinal and case-sensitive, so
            // names that differ only in case do not clash.
            while (IsDuplicatedVolumeName(localExistingVolumes, vName))
            {
                cnt++;
                vName = BuildName(cnt);
            }

            return vName;
        }

        //check whether the default generated vol name in the VS already exist in the model or not
        public static bool IsDuplicatedVolumeName(IEnumerable<Volume> existingVolumes, string volName)
        {
            if (existingVolumes != null)
            {
                bool exist = (existingVolumes.Where(v => v.Name == volName).FirstOrDefault() != null);
                //volume contains infinovolconstituent, the infinite volume name should be taken into consideration,otherwise throws error
                if (exist == true) return (true);
            }
            return (false);
        }

        private static TiB DetermineMaxSize(VServer vserver)
        {
            // The maximum size is rounded down to whole TiB, so 7.8 TiB becomes 7 TiB.
            TiB maxSize = new InfiniteVolumeBuilder(vserver).DetermineVServerMaxInfiniteVolumeSize(null);
            return new TiB(Math.Floor(maxSize.Value));
        }
    }
}

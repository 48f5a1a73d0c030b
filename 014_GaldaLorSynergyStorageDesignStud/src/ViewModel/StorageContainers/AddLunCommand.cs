/*
 * Decides whether a LUN can be created under a qtree or a volume and, if it can, opens the editor
 * on a new LUN. A qtree parameter is accepted whenever a navigator is set, while a volume must
 * pass the root, InfiniVol and cluster-mode checks. The new LUN takes its name from its volume,
 * has space reservation on, and is tied to the qtree when a qtree was given.
 */
using System;

using GaldaLor.Synergy;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class AddLunCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            var vol = parameter as Volume;
            var canExecute = Navigator != null && (parameter is Qtree || CanAddLunToVolume(vol));
            // The result is written to the console each time the check runs.
            Console.WriteLine("CHECKING AddLunCommand.CanExecute {0}", canExecute);
            return canExecute;
        }


        static bool CanAddLunToVolume(Volume volume)
        {
            // Each flag tests for null itself, so a null volume, or a parameter that is not a
            // volume, gives false instead of throwing.
            bool isInfiniteConstituent = volume != null && volume.IsInfiniVolConstituent;
            bool isRootVolume = volume != null && volume.IsRootVolume();
            bool infiniteVol = volume != null && volume.Type == Volume.VolumeType.InfiniVol;
            return volume != null && !isRootVolume && !infiniteVol && !isInfiniteConstituent && CanAddLunOnVolume(volume);
        }
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // A parameter of any other type does nothing.
            if (parameter is Qtree)
            {
                Execute(parameter as Qtree);
            }
            else if (parameter is Volume)
            {
                Execute(parameter as Volume);
            }
        }

        void Execute(Qtree q)
        {
            string name = q.Volume.DetermineNewLunName();
            Navigator.SwitchToEditorWithNew(
                qt => new LunDetailsViewModel(qt),
                () => new Lun
                {
                    Qtree = q,
                    RelativePath = name,
                    Volume = q.Volume,
                    SpaceReservationIsEnabled = true
                });
        }

        void Execute(Volume v)
        {
            string name = v.DetermineNewLunName();
            Navigator.SwitchToEditorWithNew(
                qt => new LunDetailsViewModel(qt),
                () => new Lun
                {
                    RelativePath = name,
                    Volume = v,
                    SpaceReservationIsEnabled = true
                },
                lun =>
                    {
                        // Only the volume path supplies this third delegate, and it clears Qtree
                        // on the LUN it receives.
                        lun.Qtree = null;
                    });
        }

        static bool CanAddLunOnVolume(Volume volume)
        {
            // In cluster mode a volume must have a VServer; in other modes this check passes.
            if (volume.Aggregate.Controller.StorageSystem.IsCMode && volume.VServer == null)
                return false;
            return true;
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create lun";
        }

    }
}

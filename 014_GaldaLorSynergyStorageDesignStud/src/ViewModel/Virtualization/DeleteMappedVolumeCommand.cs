/*
 * Deletes a volume and accepts any Volume. When the volume is its VServer's root volume, that
 * reference is cleared first, so the VServer is not left pointing at a deleted volume.
 */
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class DeleteMappedVolumeCommand : DeleteVolumeCommand
    {

        public override bool CanExecute(object parameter)
        {
            return parameter is Volume;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var volume = parameter as Volume;
            if (volume.VServer != null && volume.VServer.RootVolume == volume)
            {
                volume.VServer.RootVolume = null;
            }
            volume.Delete();
        }

    }
}

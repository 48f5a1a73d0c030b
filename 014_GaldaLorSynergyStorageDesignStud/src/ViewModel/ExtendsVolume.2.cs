/*
 * Reports whether a volume counts as C-mode. Because && binds tighter than ||, a volume qualifies
 * either when its aggregate's controller's storage system is IsCMode or when it has a VServer; a
 * null volume gives false.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public static class ExtendsVolume
    {
        internal static bool IsCMode(this Volume volume)
        {
            return volume != null && volume.Aggregate != null && volume.Aggregate.Controller != null
                && volume.Aggregate.Controller.StorageSystem.IsCMode || (volume != null && volume.VServer != null);
        }
  
    }

}

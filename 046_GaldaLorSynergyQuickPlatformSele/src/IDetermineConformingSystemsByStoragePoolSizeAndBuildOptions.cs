/*
 * Contract for finding the models that can hold a storage pool of a given TiB size with the chosen
 * drive, shelf, OS and build options.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System.Collections.Generic;

    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.CommonMath.Units;

    public interface IDetermineConformingSystemsByStoragePoolSizeAndBuildOptions
    {
        IEnumerable<ModelAndHeadRoomInformation> DetermineConformingSystems(TiB storagePoolSize, DiskShelfAndOperatingSystemSelections diskShelfAndOperatingSystemSelections, SystemBuildOptions buildOptions);
    }
}

/*
 * Contract turning storage requirement selections into one storage pool size in TiB.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using GaldaLor.Synergy.CommonMath.Units;

    public interface IDetermineStoragePoolSizeGivenStorageRequirementSelections
    {
        TiB GetStoragePoolSize(StorageRequirementSelections storageRequirementSelections);
    }
}

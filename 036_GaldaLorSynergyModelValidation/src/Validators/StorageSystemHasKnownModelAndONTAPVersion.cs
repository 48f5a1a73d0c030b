using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that a storage system has a known platform model and ONTAP version pair.
    /// </summary>
    public class StorageSystemHasKnownModelAndONTAPVersion : ValidatesSpecificProperty<StorageSystem, BoundPlatformOSRow>
    {
        public override string PropertyName
        {
            get { return "BoundPlatformIfKnown"; }
        }

        protected override void ValidateProperty(BoundPlatformOSRow info)
        {
            // A missing platform/OS pair is fatal, since later compatibility rules depend on it.
            if (info == null)
            {
                Add.Fatal("storage system lacks platform model, ONTAP version, or both");
                return;
            }
            Add.Debug("storage system has known platform model and ONTAP version");
        }
    }
}

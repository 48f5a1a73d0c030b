/*
 * Nests two enums inside a class, so code names them as Enums.SubConatinerType and
 * Enums.DataProtectionType.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class Enums
    {
        public enum SubConatinerType
        {
            DiskShelf = 0
        }

        public enum DataProtectionType
        {
            SnapMirror,
            SnapVault
        }
    }
}

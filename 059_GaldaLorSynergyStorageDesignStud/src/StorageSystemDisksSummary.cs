/*
 * Holds one storage system's name, total disk count and total disk size in TB.
 */
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class StorageSystemDisksSummary
    {
        public string StorageSystemName { get; set; }
        public int TotalDisks { get; set; }
        public TB TotalSize { get; set; }
    }
}

/*
 * Holds the two per-system flags for automatic aggregate building, marked with the
 * AutoNotifyPropertyChanged aspect.
 */
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    [AutoNotifyPropertyChanged]
    public class AutoAggregateBuildSetting
    {
        public bool AutoAggregateBuild { get; set; }
        public bool RootAggregate { get; set; }
    }
}

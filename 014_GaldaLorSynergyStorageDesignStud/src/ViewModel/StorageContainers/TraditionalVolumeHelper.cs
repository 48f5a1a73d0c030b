/*
 * Keeps one placeholder volume on aggregates flagged as traditional volumes. Its provisioned size
 * equals the aggregate size summed from the intended drives. The volume is created only when the
 * aggregate has none yet, while resizing and removal act on the first volume.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public static class TraditionalVolumeHelper
    {
        public static void CreateDummaryVolumeIfAggregateIsTradVolume(Aggregate aggr)
        {
            if(aggr.IsTradVolume && aggr.Volumes.Count.Equals(0))
            {
                // The placeholder takes the aggregate's name and is sized straight after it is
                // created.
                Volume dummaryVolume = new Volume {Aggregate = aggr, Name = aggr.Name};
                SetVolumeSizeAsAggregateSize(aggr, dummaryVolume);
            }
        }
        public static void UpdateVolumeSizeforTradVol(Aggregate aggr)
        {
            if(aggr.IsTradVolume)
            {
                Volume volume = aggr.Volumes.FirstOrDefault();
                if (volume != null) SetVolumeSizeAsAggregateSize(aggr, volume);
            }
        }
        public static void RemoveTraditionalDummyVolumeIfNeed(Aggregate aggr)
        {
            if(aggr.IsTradVolume)
            {
                Volume volume = aggr.Volumes.FirstOrDefault();
                // Deleting needs both collections empty: no qtrees and no LUNs.
                if(volume != null)
                {  if(volume.Qtrees.Count.Equals(0) && volume.Luns.Count.Equals(0)) volume.Delete();}
            }
        }

        static void SetVolumeSizeAsAggregateSize(Aggregate aggr,Volume vol)
        {
            // Without intended drive info, the current size is kept.
            if(aggr.IntendedDriveCapacityInfo == null) return;
            try
            {
                vol.ProvisionedSize_Bytes =
                    (long)aggr.SummarizeIntendedDriveCountsAndCapacities().AggregateSize.ToByte();
            }
            catch (ArgumentException)
            {
                // An ArgumentException while summarizing or converting the size leaves the volume
                // at zero bytes instead of throwing to the caller.
                vol.ProvisionedSize_Bytes = 0;
            }
        }
    }
}

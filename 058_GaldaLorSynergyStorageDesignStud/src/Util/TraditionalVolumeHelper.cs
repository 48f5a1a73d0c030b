/*
 * Keeps a single volume in step with an aggregate that has IsTradVolume set. Creation adds a
 * volume named after the aggregate only when the aggregate has no volumes. Resizing and removal
 * act only on the first volume. Size is copied from the aggregate's intended drive capacity
 * summary and falls back to 0 if that summary throws ArgumentException. Removal deletes the volume
 * only when it holds no qtrees and no LUNs.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    public static class TraditionalVolumeHelper
    {
        public static void CreateDummaryVolumeIfAggregateIsTradVolume(Aggregate aggr)
        {
            if (aggr.IsTradVolume && aggr.Volumes.Count == 0)
            {
                // This runs only when the aggregate has no volumes, so repeated calls do not
                // create duplicates.
                Volume traditionalVolume = new Volume
                {
                    Aggregate = aggr,
                    Name = aggr.Name
                };
                SetVolumeSizeAsAggregateSize(aggr, traditionalVolume);
            }
        }

        public static void UpdateVolumeSizeforTradVol(Aggregate aggr)
        {
            if (aggr.IsTradVolume)
            {
                // Only the first volume is resized; any further volumes keep their sizes.
                Volume volume = aggr.Volumes.FirstOrDefault();
                if (volume != null)
                {
                    SetVolumeSizeAsAggregateSize(aggr, volume);
                }
            }
        }

        public static void RemoveTraditionalDummyVolumeIfNeed(Aggregate aggr)
        {
            if (aggr.IsTradVolume)
            {
                Volume volume = aggr.Volumes.FirstOrDefault();
                if (volume != null)
                {
                    // Deletes the volume only when it has neither qtrees nor LUNs.
                    if (volume.Qtrees.Count == 0 && volume.Luns.Count == 0)
                    {
                        volume.Delete();
                    }
                }
            }
        }

        private static void SetVolumeSizeAsAggregateSize(Aggregate aggr, Volume vol)
        {
            
            // Without intended drive capacity info, the size is not touched, so a new volume keeps
            // its initial size.
            if (aggr.IntendedDriveCapacityInfo != null)
            {
                try
                {
                    // An ArgumentException from summarizing or converting sets the provisioned
                    // size to 0 instead of aborting the caller.
                    vol.ProvisionedSize_Bytes = (long)aggr.SummarizeIntendedDriveCountsAndCapacities().AggregateSize.ToByte();
                }
                catch (ArgumentException)
                {
                    vol.ProvisionedSize_Bytes = 0;
                }
            }
        }

    }
}

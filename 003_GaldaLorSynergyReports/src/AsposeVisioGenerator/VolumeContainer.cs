/*
 * Draws one volume or volume slice as a box filled with its LUNs or InfiniteVolume data
 * constituents. The colour is chosen by mirroring, space guarantee and volume type, and labels for
 * name, size and optionally controller and aggregate sit below it. Callers build it from one of
 * two constructors, set its cell with SetAggrCoords and then call Draw with the top of the
 * enclosing sub-container. The constructor must match the volume type: Draw picks the LUN list or
 * the constituent list from whether the volume is an InfiniteVolume, and the other list is left
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;
using Aspose.Diagram;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{   
    public class VolumeContainer
    {
        /// <summary>
        /// Filled in Draw and used only in the "Mirrored from" caption.
        /// </summary>
        private string mirrorSource = string.Empty;        
        private List<LUNContainer> lunList;
        private List<InfiniteVolumeContainer> constituentList;
        private bool isContinued;
        private Volume volume;
        private double height;
        private double width;
        private long row;
        private long col;
        private Shape masterShape;

        private long luncount;
        private long dataConstituentCount;
        private bool isClusterLogicalView;
        private double xcordinate;
        private double ycordinate;

        /// <summary>
        /// Builds the LUN form. The height comes from the number of LUNs in this slice, not in the
        /// whole volume.
        /// </summary>
        public VolumeContainer(Volume volume, IEnumerable<Lun> luns, bool isContinue = false, bool isClusterLogicalView = false)
        {
            this.volume = volume;
            width = 144;
            lunList = new List<LUNContainer>();
            luns.ToList().ForEach(lun => lunList.Add(new LUNContainer(lun)));
            luncount = lunList.Count;
            height = VisioUtils.GetVolumeHeight(luns.Count());
            isContinued = isContinue;
            this.isClusterLogicalView = isClusterLogicalView;
        }

        /// <summary>
        /// Builds the InfiniteVolume form, with one child per data constituent passed in.
        /// </summary>
        public VolumeContainer(Volume volume, IEnumerable<Volume> volumes, bool isContinue = false, bool isClusterLogicalView = false)
        {
            this.volume = volume;
            width = 144;
            constituentList = new List<InfiniteVolumeContainer>();
            volumes.ToList().ForEach(vol => constituentList.Add(new InfiniteVolumeContainer(vol)));
            dataConstituentCount = constituentList.Count;
            height = VisioUtils.GetVolumeHeight(volumes.Count());
            isContinued = isContinue;
            this.isClusterLogicalView = isClusterLogicalView;
        }

        private void InitializeVolumeContainer(Volume volume, int numberOfLuns)
        {
            this.volume = volume;
            width = 144;
            height = VisioUtils.GetVolumeHeight(numberOfLuns);
        }

        /// <summary>
        /// True for any replication relationship, whether this volume is its source or its
        /// destination.
        /// </summary>
        private bool IsSnapMirrored
        {
            get
            {
                if (volume.SnapshotReplicationRelationships.Count > 0)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Column x is 54 + column * 147 + 3, so column 2 starts at 351. ycordinate is an offset
        /// below the sub-container top, not an absolute position.
        /// </summary>
        public void SetAggrCoords(long row, long column, double ycordinate)
        {   
            this.row = row;
            this.col = column;
            long space = 3;
            this.xcordinate = 54 + (column * (width + space)) + (space);  
            this.ycordinate = ycordinate;
            
        }

        public void Draw(double ystart)
        {
            double tmpystart = 0;
            // Absolute top of this box: the caller's start minus the row offset from layout.
            tmpystart = ystart - this.ycordinate;
            long count = 0;
            // A mirror destination names the volumes it is mirrored from; a mirror source names none.
            this.mirrorSource = string.Join(", ", this.volume.SnapshotReplicationRelationships.Where(r => r.Source != null && r.Destination != null && ReferenceEquals(r.Destination.Volume, this.volume)).Select(r => r.Source.FullPath));
            // Green with a "Mirrored from" caption when mirrored. Otherwise pale yellow if not
            // guaranteed and pink if guaranteed.
            if (!(this.volume is InfiniteVolume))
            {
                // compute coordinates with continued volume
                if (this.IsSnapMirrored)
                {
                    this.masterShape = VisioUtils.DrawContainer(this.xcordinate, tmpystart, this.xcordinate + this.width, tmpystart - this.height, "Mirrored from " + this.mirrorSource, "RGB(204,255,204)");
                }
                else
                {
                    if (!ExtendsVolume.IsVolumeGuaranteed(volume))
                        this.masterShape = VisioUtils.DrawContainer(this.xcordinate, tmpystart, this.xcordinate + this.width, tmpystart - this.height, string.Empty, "RGB(255,255,170)");
                    else
                        this.masterShape = VisioUtils.DrawContainer(this.xcordinate, tmpystart, this.xcordinate + this.width, tmpystart - this.height, string.Empty, "RGB(255,153,204)");
                }
                // Only a volume with no LUNs shows its snap reserve: a right-hand band, for 20%
                // starting at 144 * 0.8 = 115.2.
                if (this.luncount == 0 && this.volume.SnapReserve_Pct > 0)
                {
                    VisioUtils.DrawContainer(this.masterShape, this.width * (1 - this.volume.SnapReserve_Pct / 100d), 0, this.width, this.height, Convert.ToInt64(this.volume.SnapReserve_Pct) + "%", "RGB(255,153,204)", "1in", "5 pt", "0");
                }
                // Children are numbered from 1 in list order. LUNContainer.Draw receives that
                // index.
                this.lunList.ToList().ForEach(lc =>
                {
                    count++;
                    lc.Draw(this.masterShape, count);
                });
            }
            else
            {
                if (this.IsSnapMirrored)
                {
                    this.masterShape = VisioUtils.DrawContainer(this.xcordinate, tmpystart, this.xcordinate + this.width, tmpystart - this.height, "Mirrored from " + this.mirrorSource, "RGB(204,255,204)");
                }
                else
                {
                    this.masterShape = VisioUtils.DrawContainer(this.xcordinate, tmpystart, this.xcordinate + this.width, tmpystart - this.height, string.Empty, "RGB(255,153,0)");
                }
                if (this.dataConstituentCount == 0 && this.volume.SnapReserve_Pct > 0)
                {
                    VisioUtils.DrawContainer(this.masterShape, this.width * (1 - this.volume.SnapReserve_Pct / 100d), 0, this.width, this.height, Convert.ToInt64(this.volume.SnapReserve_Pct) + "%", "RGB(255,153,204)", "1in", "5 pt", "0");
                }
                this.constituentList.ToList().ForEach(dc =>
                {
                    count++;
                    dc.Draw(this.masterShape, count);
                });
            }
            // The name takes the left 67% of the label strip, and the size takes the right 33% in
            // GiB, rescaled for display and shown to two decimals.
            if (this.isContinued)
            {
                VisioUtils.LabelContainer(this.xcordinate, tmpystart - this.height, this.width * 0.67, 2, "left", "Volume:", this.volume.Name + "(Cont)", "5");
            }
            else
            {
                VisioUtils.LabelContainer(this.xcordinate, tmpystart - this.height, this.width * 0.67, 2, "left", "Volume:", this.volume.Name, "5");
            }
            VisioUtils.LabelContainer(this.xcordinate + (this.width * 0.67), tmpystart - this.height, this.width * 0.33, 2, "right", "Size: ", string.Format("{0:F2}", VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "GiB"))), "5");
            if (this.isClusterLogicalView && !(this.volume is InfiniteVolume))
            {
                VisioUtils.LabelContainer(this.xcordinate, tmpystart - this.height - 2, this.width * 0.33, 2, "left", "Controller: ", this.volume.Aggregate != null ? this.volume.Aggregate.Controller.Name : string.Empty, "5");
                VisioUtils.LabelContainer(this.xcordinate + (this.width * 0.67), tmpystart - this.height - 2, this.width * 0.33, 2, "right", "Aggregate: ", this.volume.Aggregate != null ? this.volume.Aggregate.Name : string.Empty, "5");
            }
        }
    }   
}

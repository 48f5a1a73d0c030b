/*
 * Describes one volume box of the drawing: its LUNs (or, for an InfiniteVolume, its data
 * constituents), its grid slot and how it is painted. A constructor fixes the contents and height,
 * then SetAggrCoords fixes the column and vertical offset. Draw must come last, because it uses
 * both to place and colour the box, add a snapshot reserve band, and draw each LUN or constituent
 * inside it. It then writes the name and size labels underneath, plus controller and aggregate
 * labels in the cluster logical view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class VolumeContainer
    {
        /// <summary>
        /// Set by Draw and then passed to each reserve band, LUN and constituent drawn after it.
        /// </summary>
        Microsoft.Office.Interop.Visio.Shape masterShape;
        private Volume volume;
        private List<LUNContainer> lunList;
        private List<InfiniteVolumeContainer> constituentList;
        private double height;
        private double width;
        private long row;
        private long col;
        /// <summary>
        /// luncount and dataConstituentCount are each filled only by their own constructor; the
        /// other stays 0.
        /// </summary>
        private long luncount;
        private long dataConstituentCount;
        private bool isContinued;
        private double xcordinate;
        private double ycordinate;
        private bool isClusterLogicalView;
        private string mirrorSource = string.Empty;

        /// <summary>
        /// luns may be a slice of a split volume, so the height follows the LUNs passed here rather
        /// than the volume's total. constituentList stays null in this form.
        /// </summary>
        public VolumeContainer(Volume volume, IEnumerable<Lun> luns, bool isContinue = false, bool isClusterLogicalView = false)
        {
            this.volume = volume;
            this.width = 72;
            this.lunList = new List<LUNContainer>();
            luns.ToList().ForEach(lun => this.lunList.Add(new LUNContainer(lun)));
            this.luncount = this.lunList.Count;
            this.height = VisioUtils.GetVolumeHeight(luns.Count());
            this.isContinued = isContinue;
            this.isClusterLogicalView = isClusterLogicalView;
        }

        /// <summary>
        /// lunList stays null in this form; the InfiniteVolume branch of Draw reads only
        /// constituentList.
        /// </summary>
        public VolumeContainer(Volume volume, IEnumerable<Volume> volumes, bool isContinue = false, bool isClusterLogicalView = false)
        {
            this.volume = volume;
            this.width = 72;
            this.constituentList = new List<InfiniteVolumeContainer>();
            volumes.ToList().ForEach(vol => this.constituentList.Add(new InfiniteVolumeContainer(vol)));
            this.dataConstituentCount = this.constituentList.Count;
            this.height = VisioUtils.GetVolumeHeight(volumes.Count());
            this.isContinued = isContinue;
            this.isClusterLogicalView = isClusterLogicalView;
        }

        void InitializeVolumeContainer(Volume volume, int numberOfLuns)
        {
            this.volume = volume;
            this.width = 72;
            this.height = VisioUtils.GetVolumeHeight(numberOfLuns);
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
                {
                    return true;
                }
                return false;
            }
        }

        public void SetAggrCoords(long row, long column, double ycordinate)
        {
            this.row = row;
            this.col = column;
            long spacing = 3;
            // Columns 0, 1 and 2 start at x 21, 96 and 171, that is 18 + column × 75 + 3, where 75
            // is the 72-unit width plus a 3-unit gap.
            this.xcordinate = 18 + column * (width + spacing)+ spacing;
            this.ycordinate = ycordinate;
        }


        public void Draw(double ystart)
        {
            double pageH = 0;
            // ycordinate is an offset down from ystart, so with ystart 192 and an offset of 35 the
            // box top is at 157.
            pageH = ystart - this.ycordinate;
            long count = 0;
            // A mirror destination names the volumes it is mirrored from; a mirror source names none.
            mirrorSource = string.Join(", ", volume.SnapshotReplicationRelationships.Where(r => r.Source != null && r.Destination != null && ReferenceEquals(r.Destination.Volume, volume)).Select(r => r.Source.FullPath));

            if (!(volume is InfiniteVolume))
            {
                // Mirror colouring takes priority over the guarantee check.
                if (IsSnapMirrored)
                {
                    this.masterShape = VisioUtils.DrawContainer(xcordinate, pageH, xcordinate + width, pageH - height, "Mirrored from " + mirrorSource,  "RGB(204,255,204)");
                }
                else if (!ExtendsVolume.IsVolumeGuaranteed(volume))
                {
                    this.masterShape = VisioUtils.DrawContainer(xcordinate, pageH, xcordinate + width, pageH - height, string.Empty, "RGB(255,255,170)");
                }
                else
                    this.masterShape = VisioUtils.DrawContainer(xcordinate, pageH, xcordinate + width, pageH - height, string.Empty, "5");

                // The reserve band is drawn only on a box without LUNs and covers the right
                // SnapReserve_Pct of the width: 20% of 72 spans offsets 57.6 to 72. Its label
                // rounds the percentage to a whole number.
                if (luncount == 0 && volume.SnapReserve_Pct > 0)
                {
                    VisioUtils.DrawContainer(masterShape, width * (1 - volume.SnapReserve_Pct / 100d), 0, width, height, Convert.ToInt64(volume.SnapReserve_Pct) + "%", "RGB(255,153,204)", "1in", "5 pt", "0");
                }

                // LUNs are numbered from 1 in list order as they are drawn.
                this.lunList.ToList().ForEach(lc =>
                    {
                        count++;
                        lc.Draw(masterShape, count);
                    });
            }
            else
            {
                if (IsSnapMirrored)
                {
                    this.masterShape = VisioUtils.DrawContainer(xcordinate, pageH, xcordinate + width, pageH - height, "Mirrored from " + mirrorSource, "RGB(204,255,204)");
                }
                else
                    this.masterShape = VisioUtils.DrawContainer(xcordinate, pageH, xcordinate + width, pageH - height, string.Empty, "RGB(255,153,0)");
                // Same reserve band for an InfiniteVolume box that has no data constituents.
                if (dataConstituentCount == 0 && volume.SnapReserve_Pct > 0)
                {
                    VisioUtils.DrawContainer(masterShape, width * (1 - volume.SnapReserve_Pct / 100d), 0, width, height, Convert.ToInt64(volume.SnapReserve_Pct) + "%", "RGB(255,153,204)", "1in", "5 pt", "0");
                }

                this.constituentList.ToList().ForEach(dc =>
                    {
                        count++;
                        dc.Draw(masterShape, count);
                    });
            }
            // Labels hang below the bottom edge, with the name across the left two thirds.
            if (isContinued)
            {
                VisioUtils.LabelContainer(xcordinate, pageH - height, width * 0.67, 2, "left", "Volume:", volume.Name + "(Cont)", "6 pt");
            }
            else
            {
                VisioUtils.LabelContainer(xcordinate, pageH - height, width * 0.67, 2, "left", "Volume:", volume.Name, "6 pt");
            }

            // Provisioned bytes are converted to GiB, then to the unit
            // ConvertDisplayValueToAppropriateUnit picks, and shown with two decimals in the right
            // third.
            VisioUtils.LabelContainer(xcordinate + width * 0.67, pageH - height, width * 0.33, 2, "right", "Size: ", string.Format("{0:F2}", VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(this.volume.ProvisionedSize_Bytes, "GiB"))), "6 pt");

            if (this.isClusterLogicalView && (!(volume is InfiniteVolume)))
            {
                VisioUtils.LabelContainer(xcordinate, pageH - height - 2, width * 0.33, 2, "left", "Controller: ", (this.volume.Aggregate != null) ? this.volume.Aggregate.Controller.Name : string.Empty, "6 pt");
                VisioUtils.LabelContainer(xcordinate + width * .67, pageH - height - 2, width * 0.33, 2, "right", "Aggregate: ", (this.volume.Aggregate != null) ? this.volume.Aggregate.Name : string.Empty, "6 pt");
            }
        }
    }
}

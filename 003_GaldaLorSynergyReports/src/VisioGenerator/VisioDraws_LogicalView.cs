/*
 * Draws logical-view boxes as containers inside a parent shape: one band per infinite volume, and
 * for each LUN a row split into LUN, fractional-reserve and snapshot-planning boxes. Each Draw
 * takes a count that picks a band 2.8 units tall, and the full row is 72 units wide. Label sizes
 * come from byte counts converted to GiB and then to a display unit by VisioUtils.
 */
using Microsoft.Office.Interop.Visio;
using Microsoft.VisualBasic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public class InfiniteVolumeContainer
    {
        private double width;
        private Microsoft.Office.Interop.Visio.Shape dcshape;
        private GaldaLor.Synergy.Model.Things.Volume volume;
        public InfiniteVolumeContainer(GaldaLor.Synergy.Model.Things.Volume volume)
        {
            this.volume = volume;
            // Full row width; Draw shortens it by the snapshot reserve percentage.
            width = 72;
        }
        public void Draw(Microsoft.Office.Interop.Visio.Shape parentshape, long dccount)
        {
            double X1 = 0.0;
            double Y1 = 0.0;
            // Count n gives the band from 0.4+(n-1)*2.8 to 0.4+n*2.8, so count 1 gives 0.4 to 3.2
            // and count 2 gives 3.2 to 6.0; these values go in the same argument positions as Y1
            // and Y2 in LUNContainer.Draw.
            X1 = 0.4 + ((double)dccount - 1D) * 2.8D;
            Y1 = (double)dccount * 2.8D + 0.4D;
            // Width is 72 times the share left after the snapshot reserve, so a 20 percent reserve
            // gives 57.6; the label is the volume name with its provisioned size.
            dcshape = VisioUtils.DrawContainer(parentshape, 0.0, X1, width * (1.0 - volume.InfiniVol.SnapReserve_Pct/100D), Y1, string.Format("{0}({1:F2})", volume.Name, VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "GiB"))), "RGB(245,222,179)", "1.0 in", "5pt", "0");
        }
    }
    /// <summary>
    /// Splits a 72-unit row among the LUN, its overwrite reserve and its snapshot planning space,
    /// in proportion to their sizes.
    /// </summary>
    public class LUNContainer
    {
        private double lunW;
        private double overw;
        private double snapw;
        private Microsoft.Office.Interop.Visio.Shape lunShape;
        private Microsoft.Office.Interop.Visio.Shape overwriteShape;
        private Microsoft.Office.Interop.Visio.Shape snapShape;
        private GaldaLor.Synergy.Model.Things.Lun lun;
        public LUNContainer(GaldaLor.Synergy.Model.Things.Lun lun)
        {
            this.lun = lun;
            // With space reservation, the three parts share 72 in the ratio 1 : f : s, where f and
            // s are the fractional reserve and planning fractions. For example, f 1.0 and s 0.2
            // give a divisor of 2.2, lunW and overw of about 32.73, and snapw of about 6.55.
            // Without reservation only 1 : s counts, so s 0.2 gives lunW 60 and snapw 12.
            if (this.lun.SpaceReservationIsEnabled)
            {
                lunW = 72D * (double) (1.0M / (FractionalReserve_Pct + 1.0M + SpacePlanningPctOfLunSize));
                snapw = 72D * (double) (SpacePlanningPctOfLunSize / (FractionalReserve_Pct + 1.0M + SpacePlanningPctOfLunSize));
            }
            else
            {
                lunW = 72D * (double) (1.0M / (SpacePlanningPctOfLunSize + 1.0M));
                snapw = 72D * (double) (SpacePlanningPctOfLunSize / (SpacePlanningPctOfLunSize + 1.0M));
            }

            // Without space reservation no overwrite width is kept, and the snapshot box starts
            // right after the LUN box.
            if (this.lun.SpaceReservationIsEnabled)
            {
                overw = 72D * (double)(FractionalReserve_Pct / (FractionalReserve_Pct + 1.0M + SpacePlanningPctOfLunSize));
            }
            else
            {
                overw = 0.0;
            }            
        }
        /// <summary>
        /// Percentages are divided by 100 to get fractions, so 100 percent becomes 1.0.
        /// </summary>
        private decimal FractionalReserve_Pct => (decimal) (lun.Volume.FractionalReserve_Pct / 100.0);
        private GiB ReservedLunSize_GiB => LUNSize_GiB * FractionalReserve_Pct;
        private decimal SpacePlanningPctOfLunSize => (decimal) (lun.SpacePlanningPctOfLunSize / 100.0);
        private GiB SnapShotSize_GiB => LUNSize_GiB * SpacePlanningPctOfLunSize;
        private GiB LUNSize_GiB => (GiB) SizeConverter.ConvertByteToSizeInUnit(lun.Size_Bytes, "GiB");

        public void Draw(Microsoft.Office.Interop.Visio.Shape parentshape, long luncount)
        {
            double Y1 = 0.0;
            double Y2 = 0.0;
            Y1 = 0.4 + ((double)luncount - 1D) * 2.8D;
            Y2 = (double)luncount * 2.8D + 0.4D;
            // Reserved LUNs get a darker blue fill than unreserved ones; both kinds start at 0 and
            // span lunW.
            if (lun.SpaceReservationIsEnabled)
            {
                lunShape = VisioUtils.DrawContainer(parentshape, 0D, Y1, lunW, Y2, string.Format("{0}({1:F2})", lun.RelativePath, VisioUtils.ConvertDisplayValueToAppropriateUnit(LUNSize_GiB)), "RGB(18,18,255)", "1.0 in", "5pt", "1");
            }
            else
            {
                lunShape = VisioUtils.DrawContainer(parentshape, 0D, Y1, lunW, Y2, string.Format("{0}({1:F2})",       lun.RelativePath, VisioUtils.ConvertDisplayValueToAppropriateUnit(LUNSize_GiB)), "RGB(108,108,255)", "1.0 in", "5pt", "1");
            }
            // The snapshot box is skipped when the LUN size times the planning fraction casts to
            // 0, for example when the planning percentage is 0.
            if ((int)SnapShotSize_GiB > 0)
            {
                snapShape = VisioUtils.DrawContainer(parentshape, lunW + overw, Y1, lunW + overw + snapw, Y2, string.Format("({0:F2}) ", VisioUtils.ConvertDisplayValueToAppropriateUnit(SnapShotSize_GiB)), "14", "1.0 in", "4 pt", "0");
            }

            if (lun.SpaceReservationIsEnabled)
            {
                // The overwrite box sits between the LUN and snapshot boxes and is drawn only when
                // reservation is on and the reserved size is positive, so a fractional reserve of
                // 0 draws nothing.
                if (ReservedLunSize_GiB.Value > 0.0M)
                {
                    overwriteShape = VisioUtils.DrawContainer(parentshape, lunW, Y1, lunW + overw, Y2, string.Format("({0:F2})", VisioUtils.ConvertDisplayValueToAppropriateUnit(ReservedLunSize_GiB)), "RGB(51,153,102)", "1.0 in", "4pt", "1");
                }
            }
        }
    }
}

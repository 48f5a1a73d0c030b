/*
 * Draws a LUN as up to three containers side by side within 72 units of width: the LUN itself, the
 * fractional-reserve (overwrite) space, and the snapshot space. The constructor divides the width
 * in the ratio 1 : reserve : snapshot when space reservation is on, and 1 : snapshot when it is
 * off. Draw then places the three parts in one 15-unit band per index.
 */
using Aspose.Diagram;


using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;
using System.Windows;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;

namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class LUNContainer
    {
        private double lunW;
        private double overw;
        private double snapw;

        private Shape lunShape;
        private Shape overwriteShape;
        private Shape snapShape;

        private Lun lun;

        public LUNContainer(Lun lun)
        {
            this.lun = lun;

            if (this.lun.SpaceReservationIsEnabled == true)
            {
                // Example: with a 100% reserve (1.0) and a 20% snapshot (0.2), lunW = 72/2.2 ≈
                // 32.73, overw ≈ 32.73 and snapw ≈ 6.55, which sum to 72.
                lunW = 72 * (double)(1 / (1 + FractionalReserve_Pct + SpacePlanningPctOfLunSize));
                snapw = 72 * (double)(SpacePlanningPctOfLunSize / (1 + FractionalReserve_Pct + SpacePlanningPctOfLunSize));
            }
            else
            {
                // Without reservation, 20% snapshot gives lunW = 72/1.2 = 60 and snapw = 12.
                lunW = 72 * (double)(1 / (1 + SpacePlanningPctOfLunSize));
                snapw = 72 * (double)(SpacePlanningPctOfLunSize / (1 + SpacePlanningPctOfLunSize));
            }

            if (this.lun.SpaceReservationIsEnabled == true)
            {
                overw = 72 * (double)(FractionalReserve_Pct / (1 + FractionalReserve_Pct + SpacePlanningPctOfLunSize));
            }
            else
            {
                overw = 0;
            }
        }

        /// <summary>
        /// The volume's percentage is divided by 100 to give a fraction, so 100 becomes 1.0.
        /// </summary>
        private decimal FractionalReserve_Pct
        {
            get
            {
                return (decimal)((double)(lun.Volume.FractionalReserve_Pct / 100d));
            }

        }


        /// <summary>
        /// LUN size times the reserve fraction; for example, 50 GiB at 1.0 gives 50 GiB.
        /// </summary>
        private GiB ReservedLunSize_GiB
        {
            get
            {
                return LUNSize_GiB * FractionalReserve_Pct;
            }
        }

       
        /// <summary>
        /// The LUN's snapshot planning percentage as a fraction, so 20 becomes 0.2.
        /// </summary>
        private decimal SpacePlanningPctOfLunSize
        {
            get
            {
                return (decimal)((double)(lun.SpacePlanningPctOfLunSize / 100d));
            }

        }

        private GiB SnapShotSize_GiB
        {
            get
            {
                return LUNSize_GiB * SpacePlanningPctOfLunSize;
            }
        }

        private GiB LUNSize_GiB
        {
            get
            {
                return (GiB)SizeConverter.ConvertByteToSizeInUnit(lun.Size_Bytes, "GiB");
            }
        }

        public void Draw(Shape parentshape, long luncount)
        {
            double starty = 0;
            double endy = 0;

            // Band n spans 0.4+(n−1)×15 to n×15+0.4, the same scheme InfiniteVolumeContainer uses.
            starty = 0.4 + (luncount - 1) * 15;
            endy = luncount * 15 + 0.4;

            // Reserved LUNs are drawn in a darker blue than unreserved ones.
            if (lun.SpaceReservationIsEnabled == true)
            {
                lunShape = VisioUtils.DrawContainer(parentshape, 0, starty, lunW, endy, string.Format("{0}({1:F2})", lun.RelativePath, VisioUtils.ConvertDisplayValueToAppropriateUnit(LUNSize_GiB)), "RGB(18,18,255)", "5", "0", "0");
            }
            else
            {
                lunShape = VisioUtils.DrawContainer(parentshape, 0, starty, lunW, endy, string.Format("{0}({1:F2})", lun.RelativePath, VisioUtils.ConvertDisplayValueToAppropriateUnit(LUNSize_GiB)), "RGB(108,108,255)", "5", "0", "0");
            }

            // The cast to int truncates, so snapshot space under 1 GiB (for example 0.8) is not
            // drawn. When it is drawn, it sits after the LUN and the overwrite space.
            if ((int)(decimal)((WrappedDecimal)SnapShotSize_GiB) > 0)
            {
                snapShape = VisioUtils.DrawContainer(parentshape, lunW + overw, starty, lunW + overw + snapw, endy, string.Format("({0:F2}) ", VisioUtils.ConvertDisplayValueToAppropriateUnit(SnapShotSize_GiB)), "14", "4", "5 pt", "0");
            }


            // The overwrite space fills the gap from lunW to lunW+overw, and only when reservation
            // is on and the reserved size is above zero.
            if (lun.SpaceReservationIsEnabled == true && (decimal)((WrappedDecimal)ReservedLunSize_GiB) > 0)
            {
                overwriteShape = VisioUtils.DrawContainer(parentshape, lunW, starty, lunW + overw, endy, string.Format("({0:F2})", VisioUtils.ConvertDisplayValueToAppropriateUnit(ReservedLunSize_GiB)), "RGB(51,153,102)", "4", "1", "0");
            }

        }

    }
}

/*
 * Draws one infinite volume as a labeled container in the parent shape, with each index getting
 * its own 15-unit vertical band.
 */
using System.Windows;

using Aspose.Diagram;


using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;


namespace GaldaLor.Synergy.Reports.AsposeVisioGenerator
{
    public class InfiniteVolumeContainer
    {
        private double width;
        private Shape dcshape;
        private Volume volume;

        public InfiniteVolumeContainer(Volume volume)
        {
            this.volume = volume;
            // 144 is the full container width before the snapshot reserve is taken out.
            width = 144;
        }

        public void Draw(Shape parentshape, long dccount)
        {
            double starty = 0;
            double endy = 0;

            // Band n spans 0.4+(n−1)×15 to n×15+0.4; n=1 gives 0.4–15.4 and n=2 gives 15.4–30.4.
            starty = 0.4 + (dccount - 1) * 15;
            endy = dccount * 15 + 0.4;

            // The width shrinks by the snapshot reserve percentage, so 20% gives 144×0.8=115.2.
            // The label is the name followed by the provisioned size converted from bytes to GiB.
            dcshape = VisioUtils.DrawContainer(parentshape, 0, starty, width * (1 - (volume.InfiniVol.SnapReserve_Pct / 100d)), endy, string.Format("{0}({1:F2})", volume.Name, VisioUtils.ConvertDisplayValueToAppropriateUnit((GiB)SizeConverter.ConvertByteToSizeInUnit(volume.ProvisionedSize_Bytes, "GiB"))), "RGB(245,222,179)", "1.0 in", "5pt", "0");


        }
    }
}

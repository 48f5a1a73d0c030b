/*
 * Checks that DundasChartUtil renders a chart into a bitmap of exactly the requested pixel size,
 * by scanning the bitmap for the series colour. It also checks that a null chart gives a null
 * bitmap.
 */
using System.Drawing;
using com.galdalor.pelnevan.synergy.plugin.util.dundas;
using Dundas.Charting.WinControl;
using Xunit;

namespace GaldaLor.Synergy.Tests.Util
{
    public class DundasChartUtilTests
    {
        [Fact]
        public void RenderChartBitmap_DrawsTheChartAtTheRequestedSize_NullForNoChart()
        {
            var chart = new Chart();
            var series = new Series("Costs") { Type = SeriesChartType.StackedColumn, Color = Color.Red };
            series.Points.AddY(10);
            series.Points.AddY(20);
            chart.Series.Add(series);

            using (Bitmap bitmap = DundasChartUtil.Instance.RenderChartBitmap(chart, 360, 225))
            {
                Assert.Equal(new Size(360, 225), bitmap.Size);
                bool red = false;
                // Sampling every second pixel in each direction still hits the red stacked columns
                // and keeps the GetPixel scan short. The loops stop at the first red pixel.
                for (int x = 0; x < bitmap.Width && !red; x += 2)
                    for (int y = 0; y < bitmap.Height && !red; y += 2)
                        red = bitmap.GetPixel(x, y).ToArgb() == Color.Red.ToArgb();
                Assert.True(red);
            }
            Assert.Null(DundasChartUtil.Instance.RenderChartBitmap(null, 360, 225));
        }
    }
}

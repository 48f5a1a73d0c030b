/*
 * Renders a charting control into an in-memory bitmap of a given pixel size, for use as a slide
 * picture. It is reached through one shared instance that holds no state.
 */
#region

using System.Drawing;
using Dundas.Charting.WinControl;

#endregion

namespace com.galdalor.pelnevan.synergy.plugin.util.dundas
{
    public class DundasChartUtil
    {
        private static DundasChartUtil dcuInstance = null;
        private static readonly object objLock = new object();

        public static DundasChartUtil Instance
        {
            get
            {
                lock (objLock)
                {
                    if (dcuInstance == null)
                    {
                        dcuInstance = new DundasChartUtil();
                    }
                    return dcuInstance;
                }
            }
        }

        #region Constructors (1) 
        private DundasChartUtil() {}
        #endregion Constructors 

        #region Methods (1) 

        // Public Methods (1) 

        public Bitmap RenderChartBitmap(Chart chart, int pixWidth, int pixHeight)
        {
            Bitmap bitmap = null;

            if (chart != null)
            {
                // The caller owns the returned bitmap; null is returned when the chart is null.
                bitmap = new Bitmap(pixWidth, pixHeight);
                Graphics grphx = Graphics.FromImage(bitmap);
                // The chart is drawn through its printing path, across the whole bitmap.
                chart.Printing.PrintPaint(grphx, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                grphx.Dispose();
            }       

            return bitmap;
        }

        #endregion Methods 
    }
}

/*
 * Converts a shape's size into pixel dimensions at the default bitmap resolution.
 */
using System;
using System.Linq;
using System.Drawing;
using Aspose.Slides;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class SlideHelper {
        public static Size GetBitmapSize(this Shape shape) {
            // The resolution is the dpi of the screen we export from.
            var bitmap = new Bitmap(10, 10);
            // The shape size is divided by 572 and multiplied by the dpi, so a width of 1144 at 96
            // dpi gives 192 pixels.
            Func<int, float, int> convert = (pptsize, resolution) => (int)Math.Round((float)pptsize / 572.0d * resolution);
            // Read through a Graphics: the same dpi on Windows, and Mono's libgdiplus gives a new bitmap 0.
            using (bitmap) using (var graphics = Graphics.FromImage(bitmap)) {
                return new Size(convert(shape.Width, graphics.DpiX), convert(shape.Height, graphics.DpiY));
            }
        }
    }
}

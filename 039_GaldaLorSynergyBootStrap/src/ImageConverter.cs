/*
 * Turns a GDI+ Icon into a WPF BitmapImage by saving it into a memory stream and loading the image
 * from that data.
 */
using System;
using System.Linq;
using System.Windows.Media.Imaging;
using GDIDrawing = System.Drawing;
using System.IO;

namespace GaldaLor.Synergy.BootStrap
{
    public static class ImageConverter
    {
        public static BitmapImage AsBitmapImage(this GDIDrawing.Icon img)
        {
            return SaveImageToStreamAndConvertToBitmap(
                    ms => img.Save(ms)
                );
        }

        private static BitmapImage SaveImageToStreamAndConvertToBitmap(Action<MemoryStream> saveImageToStream)
        {
            using (var ms = new MemoryStream())
            {
                saveImageToStream(ms);
                // Rewinds so the copy starts at the first byte written.
                ms.Seek(0, SeekOrigin.Begin);
                return ImageFromStream(ms);
            }
        }

        private static BitmapImage ImageFromStream(MemoryStream ms)
        {
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // The bytes are copied into a new stream that is never disposed, so the image can
            // still read them after the using block disposes the original.
            bitmapImage.StreamSource = new MemoryStream(ms.ToArray());
            bitmapImage.EndInit();
            return bitmapImage;
        }
    }
}

using System;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    /// <summary>
    /// Helper to format byte into size that is presentable. This is used in MyPortfolioWindow
    /// </summary>
    public static class FileSizeFormater
    {
        /// <summary>
        /// Format a long to string presenting data in KB or MB according to size
        /// </summary>
        /// <param name="sizeInByte">Size of the data in byte</param>
        /// <returns>Size string that is presentable on UI</returns>
        public static string FormatByteToString(long sizeInByte)
        {
            // Zero shows as "0.0 KB" and not as the 0.1 KB floor.
            if (sizeInByte == 0)
                return string.Format("{0:n1} KB", 0);

            //Convert the size in Byte to KiloByte
            double size = (sizeInByte / 1024.0);
            //If the size is too small, give it a base value of .1, which is 100 bytes
            size = (size < .1) ? .1 : size;

            // Example: 5,242,880 bytes is 5120 KB, which is above 1024, so it shows as "5.0 MB".
            // 50 bytes is floored to "0.1 KB".
            if (size > 1024 * 1024)
                return string.Format("{0:n1} GB", size / (1024 * 1024));
            else if (size > 1024)
                return string.Format("{0:n1} MB", size / 1024);
            else
                return string.Format("{0:n1} KB", size);
        }
    }
}

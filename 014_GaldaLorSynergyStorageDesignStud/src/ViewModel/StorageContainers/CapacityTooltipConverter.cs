/*
 * Turns a size into a display of that size in three base-2 and three base-10 units, either as a
 * CapacityToolTip control or as a tab-aligned text table. GetLongSize first brings every input to
 * a byte count. The instance path stores that count in the size field, and the six unit properties
 * read it to fill the control's text blocks. The static Convert(long) builds the string table from
 * the byte count directly.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Data;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.StorageContainers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Convert a size to CapacityToolTip
    /// </summary>
    public class CapacityTooltipConverter : IValueConverter
    {
        /// <summary>
        /// Overwritten by every ConvertToControl call before the unit properties are read, so each
        /// property reflects the most recent input only.
        /// </summary>
        private long size;

        //MiB
        private decimal MiB { get { return SizeConverter.ConvertByteToSizeInUnit(size, "MiB"); } }
        private decimal GiB { get { return SizeConverter.ConvertByteToSizeInUnit(size, "GiB"); } }
        private decimal TiB { get { return SizeConverter.ConvertByteToSizeInUnit(size, "TiB"); } }
        //MB
        private decimal MB { get { return SizeConverter.ConvertByteToSizeInUnit(size, "MB"); } }
        private decimal GB { get { return SizeConverter.ConvertByteToSizeInUnit(size, "GB"); } }
        private decimal TB { get { return SizeConverter.ConvertByteToSizeInUnit(size, "TB"); } }

        /// <summary>
        /// Converts source type to CapacityToolTip.
        /// </summary>
        /// <param name="value">value of size which can be decimal or long type</param>
        /// <returns>
        /// CapacityToolTip
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ConvertToControl(value, parameter as string);
        }

        /// <summary>
        /// The from unit only matters for decimal input; when called through Convert, a binding
        /// parameter that is not a string arrives here as null.
        /// </summary>
        public object ConvertToControl(object size, [Optional]string from)
        {
            this.size = GetLongSize(size, from);

            return new CapacityToolTip()
            {
                //MiB
                MiB = {Text = String.Format("{0:F3} MiB", MiB)},
                GiB = {Text = String.Format("{0:F3} GiB", GiB)},
                TiB = {Text = String.Format("{0:F3} TiB", TiB)},
                //MB
                MB = {Text = String.Format("{0:F3} MB", MB)},
                GB = {Text = String.Format("{0:F3} GB", GB)},
                TB = {Text = String.Format("{0:F3} TB", TB)}
            };
        }

        public static long GetLongSize(object size, string from)
        {
            long longSize;

            // A decimal is read as an amount in the from unit and scaled to bytes, while a long is
            // taken as bytes already. Any other input, including null or a boxed int, throws.
            if (size is decimal)
            {
                longSize = SizeConverter.ConvertSizeToByte((decimal)size, from);
            }
            else if (size is long)
            {
                longSize = (long)size;
            }
            else
            {
                throw new ArgumentException(string.Format("CapacityTooltipConverter cannot convert {0} for tooltip", size));
            }

            return longSize;
        }

        /// <summary>
        /// Shares GetLongSize with the control path, so the same input rules and exceptions apply
        /// to the string form.
        /// </summary>
        public static string Convert(object size, [Optional]string from)
        {
            return Convert(GetLongSize(size, from));
        }

        /// <summary>
        /// Convert from size of type long
        /// </summary>
        /// <param name="size">size that is long type</param>
        /// <returns>tooltip string</returns>
        public static string Convert(long size)
        {
            // Placeholders 0–2 fill the base-2 column and 3–5 the base-10 column, so each row
            // pairs MiB with MB, GiB with GB and TiB with TB. F3 always shows three decimals,
            // formatted in the current thread culture.
            string tooltip = String.Format("Base-2 \t\t Base-10\n{0:F3} MiB \t {3:F3} MB\n{1:F3} GiB \t {4:F3} GB\n{2:F3} TiB \t {5:F3} TB",
                                           // MiB
                                           SizeConverter.ConvertByteToSizeInUnit(size, "MiB"),
                                           SizeConverter.ConvertByteToSizeInUnit(size, "GiB"),
                                           SizeConverter.ConvertByteToSizeInUnit(size, "TiB"),
                                           // MB
                                           SizeConverter.ConvertByteToSizeInUnit(size, "MB"),
                                           SizeConverter.ConvertByteToSizeInUnit(size, "GB"),
                                           SizeConverter.ConvertByteToSizeInUnit(size, "TB")
                );

            return tooltip;
        }

        /// <summary>
        /// Tooltips are display-only, so there is no conversion back to a size.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

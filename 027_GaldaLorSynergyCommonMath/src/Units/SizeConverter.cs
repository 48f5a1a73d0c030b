/*
 * Converts an amount between units named by strings, using the typed unit classes for the
 * arithmetic. Unit names are matched exactly and case-sensitively. An unknown name throws
 * NotImplementedException.
 */
using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
    public static class SizeConverter
    {

        // SynFAS-735 - to return size in byte
        public static long ConvertSizeToByte(decimal inputvalue, string inputUnit)
        {
            // Each branch only wraps the number in its unit type; the interface's ToByte then
            // applies that unit's scale.
            IConvertToByte inStorageSize;
            switch (inputUnit)
            {
                case "KiB":
                    inStorageSize = (KiB)(inputvalue);
                    break;
                case "MiB":
                    inStorageSize = (MiB)(inputvalue);
                    break;
                case "GiB":
                    inStorageSize = (GiB)(inputvalue);
                    break;
                case "TiB":
                    inStorageSize = (TiB)(inputvalue);
                    break;
                case "KB":
                    inStorageSize = (KB)(inputvalue);
                    break;
                case "MB":
                    inStorageSize = (MB)(inputvalue);
                    break;
                case "GB":
                    inStorageSize = (GB)(inputvalue);
                    break;
                case "TB":
                    inStorageSize = (TB)(inputvalue);
                    break;
                default:
                    throw new NotImplementedException();
            }
            // The cast to long drops fractional bytes, and a result beyond the long range throws
            // OverflowException.
            return (long)inStorageSize.ToByte();
        }


        /// <summary>
        /// Accepts only the binary units MiB, GiB and TiB, and returns a GiB value unchanged.
        /// </summary>
        public static decimal ConvertSizeToGiB(decimal inputvalue, string inputUnit)
        {
            switch (inputUnit)
            {
                case "MiB":
                    return (decimal)(GiB)((MiB)(inputvalue));
                case "GiB":
                    return (inputvalue);
                case "TiB":
                    return (decimal)(GiB)((TiB)(inputvalue));
            }
            throw new NotImplementedException();



        }

        public static decimal ConvertByteToSizeInUnit(long bytevalue, string unit)
        {

            // The bytes are divided as decimal, so the remainder below 1024 is kept: 1500
            // bytes becomes 1.46484375 KiB.
            KiB conversionValue = (KiB)((decimal)bytevalue / BinaryStorageUnitShifters.ShiftOne);
            // KiB and KB are not accepted here even though the value is first held as KiB.
            switch (unit)
            {
                case "MiB":
                    return (decimal)(MiB)conversionValue;
                case "GiB":
                    return (decimal)(GiB)conversionValue;
                case "TiB":
                    return (decimal)(TiB)conversionValue;
                //Decimal units convertion
                case "MB":
                    return (decimal)(MB)conversionValue;
                case "GB":
                    return (decimal)(GB)conversionValue;
                case "TB":
                    return (decimal)(TB)conversionValue;
            }
            throw new NotImplementedException();
        }
    }
}

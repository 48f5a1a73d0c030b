/*
 * Converts capacities between named size units using the unit types from CommonMath.Units, reading
 * the result through WrappedDecimal. Unit names are matched exactly, and unsupported names throw
 * NotImplementedException.
 */
using System;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public static class SizeConverter
    {
        /// <summary>
        /// Accepts MiB, GiB or TiB. The value is cast to its unit type and converted to KiB. It is
        /// then multiplied by 1024 and truncated to whole bytes.
        /// </summary>
        public static long ConvertSizeToByte(decimal inputvalue, string inputUnit)
        {
            KiB inputByte;
            switch (inputUnit)
            {
                case "MiB":
                    inputByte = (MiB) inputvalue;
                    break;
                case "GiB":
                    inputByte = (GiB) inputvalue;
                    break;
                case "TiB":
                    inputByte = (TiB) inputvalue;
                    break;
                default:
                    throw new NotImplementedException();
            }
            return (long)((decimal)(WrappedDecimal)inputByte * 1024);
        }

        public static decimal ConvertSizeToGiB(decimal inputvalue, string inputUnit)
        {
            switch (inputUnit)
            {
                case "MiB":
                    return (decimal)(WrappedDecimal)(GiB)(MiB)inputvalue;
                case "GiB":
                    // GiB input is already in the target unit and is returned unchanged.
                    return inputvalue;
                case "TiB":
                    return (decimal)(WrappedDecimal)(GiB)(TiB)inputvalue;
                default:
                    throw new NotImplementedException();
            }
        }

        public static decimal ConvertByteToSizeInUnit(long bytevalue, string unit)
        {
            // The bytes are divided as decimal, so a partial KiB is kept: 1500 bytes becomes
            // 1.46484375 KiB.
            var kib = (KiB) ((decimal) bytevalue/1024);
            // Unlike the other methods, this one also accepts the decimal units MB, GB and TB.
            switch (unit)
            {
                case "MiB":
                    return (decimal)(WrappedDecimal)(MiB)kib;
                case "GiB":
                    return (decimal)(WrappedDecimal)(GiB)kib;
                case "TiB":
                    return (decimal)(WrappedDecimal)(TiB)kib;
                case "MB":
                    return (decimal)(WrappedDecimal)(MB)kib;
                case "GB":
                    return (decimal)(WrappedDecimal)(GB)kib;
                case "TB":
                    return (decimal)(WrappedDecimal)(TB)kib;
                default:
                    throw new NotImplementedException();
            }
        }
    }
}

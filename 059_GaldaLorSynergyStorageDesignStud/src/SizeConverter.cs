/*
 * Converts capacities between units named by text; the names match the Description values of the
 * two enums below. Each method maps the unit string to a unit type from CommonMath.Units and does
 * the arithmetic through that library's casts between unit types and to WrappedDecimal. Unit names
 * are case-sensitive. Each method accepts its own set of names, and a name its switch does not
 * handle raises NotImplementedException.
 */
using System;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    /// <summary>
    /// An capacity helper class for converting value in different units.
    /// </summary>
    public static class SizeConverter
    {
        /// <summary>
        /// Convert a unit value to byte.
        /// </summary>
        /// <param name="inputvalue">value in inputUnit</param>
        /// <param name="inputUnit">input unit type</param>
        /// <returns>value in byte unit</returns>
        public static long ConvertSizeToByte(decimal inputvalue, string inputUnit)
        {
            IConvertToByte converter;

            // KiB is accepted here but not by the two methods below.
            switch (inputUnit)
            {
                case "MiB":
                    converter = (MiB)inputvalue;
                    break;
                case "GiB":
                    converter = (GiB)inputvalue;
                    break;
                case "TiB":
                    converter = (TiB)inputvalue;
                    break;
                case "MB":
                    converter = (MB)inputvalue;
                    break;
                case "GB":
                    converter = (GB)inputvalue;
                    break;
                case "TB":
                    converter = (TB)inputvalue;
                    break;
                case "KiB":
                    converter = (KiB)inputvalue;
                    break;
                default:
                    throw new NotImplementedException();
            }
            // The cast to long drops any fractional byte.
            return (long)converter.ToByte();
        }

        /// <summary>
        /// Convert a unit value to GiB.
        /// </summary>
        /// <param name="inputvalue">value in inputUnit</param>
        /// <param name="inputUnit">input unit type</param>
        public static decimal ConvertSizeToGiB(decimal inputvalue, string inputUnit)
        {
            // Only binary units are handled, so an SI name such as GB reaches the throw.
            switch (inputUnit)
            {
                case "MiB":
                    // The value is read as MiB, converted to GiB, then unwrapped to a plain
                    // decimal. For example, 512 MiB gives 0.5.
                    return (decimal)(WrappedDecimal)(GiB)(MiB)inputvalue;
                case "GiB":
                    return inputvalue;
                case "TiB":
                    return (decimal)(WrappedDecimal)(GiB)(TiB)inputvalue;
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Convert a binary unit value from byte to another binary unit value.
        /// </summary>
        /// <param name="bytevalue">value in byte</param>
        /// <param name="unit">unit type output</param>
        public static decimal ConvertByteToSizeInUnit(long bytevalue, string unit)
        {
            // The bytes are divided as decimal, so any remainder under 1024 bytes is kept.
            // For example, 1536 bytes becomes 1.5 KiB, and 1000 bytes becomes 0.9765625.
            KiB input = (KiB)((decimal)bytevalue / 1024);

            // Bytes and KiB are not valid output names here.
            switch (unit)
            {
                case "MiB":
                    return (decimal)(WrappedDecimal)(MiB)input;
                case "GiB":
                    return (decimal)(WrappedDecimal)(GiB)input;
                case "TiB":
                    return (decimal)(WrappedDecimal)(TiB)input;
                case "MB":
                    return (decimal)(WrappedDecimal)(MB)input;
                case "GB":
                    return (decimal)(WrappedDecimal)(GB)input;
                case "TB":
                    return (decimal)(WrappedDecimal)(TB)input;
                default:
                    throw new NotImplementedException();
            }
        }
    }

    /// <summary>
    /// Supported unit for capacity size in binary system.
    /// </summary>
    public enum BinaryStorageUnit
    {
        /// <summary>
        /// These Description texts match the unit strings the converter methods accept.
        /// </summary>
        [System.ComponentModel.Description("MiB")]
        MiB,
        [System.ComponentModel.Description("GiB")]
        GiB,
        [System.ComponentModel.Description("TiB")]
        TiB
    };

    /// <summary>
    /// Supported unit for capacity size in SI system.
    /// </summary>
    public enum SIStorageUnit
    {
        [System.ComponentModel.Description("MB")]
        MB,
        [System.ComponentModel.Description("GB")]
        GB,
        [System.ComponentModel.Description("TB")]
        TB
    };
}

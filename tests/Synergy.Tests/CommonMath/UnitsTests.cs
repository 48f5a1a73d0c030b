/*
 * Checks size conversions in both directions. Decimal units scale by powers of 1000 and binary
 * ones by powers of 1024, unit names must match exactly, including case, and the unit wrapper
 * types convert into each other through a byte count.
 */
using System;
using GaldaLor.Synergy.CommonMath.Units;
using Xunit;

namespace GaldaLor.Synergy.Tests.CommonMath
{
    public class UnitsTests
    {
        [Fact]
        public void SizeConverterUsesDecimalAndBinaryScales()
        {
            // One TB is 1000^4 bytes and one TiB is 1024^4, so the two results differ by about ten
            // percent.
            Assert.Equal(1000000000000L, SizeConverter.ConvertSizeToByte(1m, "TB"));
            Assert.Equal(1099511627776L, SizeConverter.ConvertSizeToByte(1m, "TiB"));
            Assert.Equal(1536L, SizeConverter.ConvertSizeToByte(1.5m, "KiB"));
            // Lowercase "tb" is rejected, so callers must pass the unit spelled exactly as listed.
            Assert.Throws<NotImplementedException>(() => SizeConverter.ConvertSizeToByte(1m, "tb"));
        }

        [Fact]
        public void SizeConverterToGiBTakesBinaryUnitsOnly()
        {
            Assert.Equal(1024m, SizeConverter.ConvertSizeToGiB(1m, "TiB"));
            Assert.Equal(0.5m, SizeConverter.ConvertSizeToGiB(512m, "MiB"));
            // This conversion knows only the binary units, so a decimal unit such as GB throws.
            Assert.Throws<NotImplementedException>(() => SizeConverter.ConvertSizeToGiB(1m, "GB"));
        }

        [Fact]
        public void SizeConverterFromBytesKeepsTheRemainderBelowOneKiB()
        {
            Assert.Equal(1m, SizeConverter.ConvertByteToSizeInUnit(1099511627776L, "TiB"));
            Assert.Equal(1m, SizeConverter.ConvertByteToSizeInUnit(1000000000000L, "TB"));
            Assert.Equal(1500m / 1048576m, SizeConverter.ConvertByteToSizeInUnit(1500L, "MiB"));
        }

        [Fact]
        public void TerabytesAndTebibytesConvertThroughBytes()
        {
            Assert.Equal(1.099511627776m, ((TB)(TiB)1m).Value);
            // 10^12 / 2^40 is 0.90949..., which rounds to 0.9095 at four places.
            Assert.Equal(0.9095m, Math.Round(((TiB)(TB)1m).Value, 4));
            Assert.Equal(1024m, ((GiB)(TiB)1m).Value);
            Assert.NotEqual((WrappedDecimal)(GB)1m, (WrappedDecimal)(GiB)1m);
        }
    }
}

using GaldaLor.Synergy.CommonMath;
using Xunit;

namespace GaldaLor.Synergy.Tests.CommonMath
{
    public class CommaDelimitedDictionaryTests
    {
        [Fact]
        public void ParsesPairsKeysWithoutValuesAndSkipsEmptyItems()
        {
            var options = new CommaDelimitedDictionary("raidtype=raid_dp, nosnap,, guarantee=volume ,a=b=c,raidtype=raid4");

            Assert.Equal(4, options.Count);
            Assert.Equal("raid4", options["raidtype"]);      // a repeated key keeps the last value
            Assert.Null(options["nosnap"]);                   // no '=' gives a key with no value
            Assert.Equal("volume", options["guarantee"]);     // trailing blanks trimmed
            Assert.Null(options["a"]);                        // more than one '=' loses the value
            Assert.Empty(new CommaDelimitedDictionary(null));
        }

        [Fact]
        public void WritesBackWhatItReads()
        {
            var ports = new CommaDelimitedDictionary("e0a=10GbE, 0b");
            ports["0c"] = "FC";

            Assert.Equal("e0a=10GbE, 0b, 0c=FC", ports.ToString());
            Assert.Equal(ports, new CommaDelimitedDictionary(ports.ToString()));
        }
    }
}

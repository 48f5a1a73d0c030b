using GaldaLor.Synergy.BootStrap;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    /// <summary>The start switches the code reads are not files to import; a file is.</summary>
    public class StartArgumentsTests
    {
        [Fact]
        public void SwitchesAreNotFiles()
        {
            Assert.True(BootCommon.IsCommandLineParam("-stageSynergyWeb127.0.0.1:8080"));
            Assert.True(BootCommon.IsCommandLineParam("-testupdates"));
            Assert.True(BootCommon.IsCommandLineParam("-NoDev"));
            Assert.False(BootCommon.IsCommandLineParam(@"C:\Users\jdoe\Documents\lab.spz"));
        }
    }
}

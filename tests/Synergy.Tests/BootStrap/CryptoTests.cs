using GaldaLor.Synergy.BootStrap;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    public class CryptoTests
    {
        [Fact]
        public void Placeholder()
        {
            Assert.NotNull(typeof(Crypto));
        }
    }
}

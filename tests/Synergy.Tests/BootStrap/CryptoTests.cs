/*
 * Checks that encrypting a value gives something different that decrypts back to the same value,
 * and that non-Base64 input to decrypt or an empty string to encrypt gives null.
 */
using GaldaLor.Synergy.BootStrap;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    public class CryptoTests
    {
        [Fact]
        public void IniValueRoundTripsAndRejectsWhatIsNotItsOwn()
        {
            string stored = Crypto.Instance.EncryptIniValue("secret value");

            Assert.NotEqual("secret value", stored);
            Assert.Equal("secret value", Crypto.Instance.DecryptIniValue(stored));
            Assert.Null(Crypto.Instance.DecryptIniValue("not base64!"));
            Assert.Null(Crypto.Instance.EncryptIniValue(""));
        }
    }
}

/*
 * Checks that writes through SynergySettings reach SynergySettings.xml and that GetOptionValue
 * falls back to defaults. The snapshot is restored in finally, so both touched keys go back even
 * when an assertion fails. The shared "SynergySettings" collection keeps xUnit from running this
 * in parallel with other tests that change the same settings.
 */
using GaldaLor.Synergy.Common;
using Xunit;

namespace GaldaLor.Synergy.Tests.Common
{
    /// <summary>SynergySettings.xml: values written through the shared instance are on disk for the next start.</summary>
    [Collection("SynergySettings")]
    public class SettingsTests
    {
        [Fact]
        public void ValuesPersistAndOptionsFallBackToTheirDefaults()
        {
            SynergySettings settings = SynergySettings.Instance;
            var snapshot = new SettingsSnapshot("Options/ResultUnits", "Interface/unitBase");
            try
            {
                // With ResultUnits cleared, GetOptionValue returns its default "English"; a name
                // that has no default gives null.
                settings.SetValue("Options", "ResultUnits", null);
                Assert.Equal("English", settings.GetOptionValue("ResultUnits"));
                Assert.Null(settings.GetOptionValue("NoSuchOption"));

                settings.SetValue("Options", "ResultUnits", "Metric");
                settings.SetUnitBase("base2");
                // A new SettingsFile reads the file from disk, so both values must already be
                // saved, not only held by the shared instance.
                var reread = new SettingsFile("SynergySettings.xml", false);
                Assert.Equal("Metric", reread.GetValue("Options", "ResultUnits"));
                Assert.Equal("base2", reread.GetValue("Interface", "unitBase"));
                Assert.Equal("Metric", settings.GetOptionValue("ResultUnits"));
            }
            finally
            {
                snapshot.Restore();
            }
        }
    }
}

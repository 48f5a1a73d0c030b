/*
 * Copies the BootStrap assembly under three names into plugins/nested next to it, builds
 * SynergyPartsCatalog, and lists the files its directory catalogs loaded. The program folder and a
 * GaldaLor plugin should be loaded, while the Telerik library, the test-named copy and any
 * Microsoft file should not.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.BootStrap;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    public class PartsCatalogTests
    {
        [Fact]
        public void CatalogLoadsTheProgramFolderAndPluginsButNotLibrariesOrTests()
        {
            string folder = Path.GetDirectoryName(typeof(SynergyPartsComposer).Assembly.Location);
            string nested = Path.Combine(folder, "plugins", "nested");
            Directory.CreateDirectory(nested);
            string bootStrap = typeof(SynergyPartsComposer).Assembly.Location;
            // The true flag overwrites copies left by an earlier run.
            File.Copy(bootStrap, Path.Combine(nested, "GaldaLor.Synergy.Sample.dll"), true);
            File.Copy(bootStrap, Path.Combine(nested, "Telerik.Windows.Controls.dll"), true);
            File.Copy(bootStrap, Path.Combine(nested, "Sample.Tests.dll"), true);

            // The nonPublic flag lets Activator reach a constructor that is not public. The Cast
            // below throws if any child catalog is not a DirectoryCatalog.
            var catalog = (AggregateCatalog)Activator.CreateInstance(typeof(SynergyPartsComposer).Assembly.GetType("GaldaLor.Synergy.BootStrap.SynergyPartsCatalog"), true);
            var loaded = catalog.Catalogs.Cast<DirectoryCatalog>().SelectMany(c => c.LoadedFiles).Select(Path.GetFileName).ToList();

            Assert.Contains("GaldaLor.Synergy.BootStrap.dll", loaded);
            Assert.Contains("GaldaLor.Synergy.Sample.dll", loaded);
            Assert.DoesNotContain("Telerik.Windows.Controls.dll", loaded);
            Assert.DoesNotContain("Sample.Tests.dll", loaded);
            Assert.DoesNotContain(loaded, f => f.StartsWith("Microsoft.", StringComparison.OrdinalIgnoreCase));
            Assert.DoesNotContain("Synergy.Tests.dll", loaded);
        }
    }
}

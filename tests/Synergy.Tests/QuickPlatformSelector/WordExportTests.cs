/*
 * Builds a sizing result by hand, runs the Word export on the shipped template into a temporary
 * .doc file, and checks that file's text for the filled-in values. The private Gathered class
 * carries the inputs and results into EngineWordExporter. Each assertion wraps its value in ">"
 * and "<" so that it matches a whole field in the written markup, not a fragment of a longer
 * string. The file gets a unique name and is removed in a finally block whether or not the checks
 * pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Reports;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.QuickPlatformSelector
{
    /// <summary>The Word export on the shipped template, read back from the file the Aspose.Words stand-in writes.</summary>
    public class WordExportTests
    {
        /// <summary>
        /// A bare holder for the two objects the exporter reads; nothing here raises
        /// PropertyChanged.
        /// </summary>
        private class Gathered : IGatheredEverything
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public UserInputsAndSelectionsWeNeedToSave Inputs { get; set; }
            public ResultsWeNeedToPresent Results { get; set; }
        }

        [Fact]
        public void ExportFillsTheTemplateFieldsAndDropsEmptyBillOfMaterialsRows()
        {
            // Every default licence option is offered and enabled, but only the one whose
            // identifier is "nfs" is checked. The Y and N counts at the end depend on this.
            var licenses = new DefaultLicenseOptionFactory().LicenseOptions
                .Select(o => new LicenseOptionSelection { LicenseOption = o, IsChecked = o.LicenseIdentifier == "nfs", IsEnabled = true }).ToList();
            // The inputs give 40 TiB with a quarter on SAN, a 20% snap reserve and multipath HA
            // on. The results give two external shelves in one stack and four SAS ports.
            var gathered = new Gathered
            {
                Inputs = new UserInputsAndSelectionsWeNeedToSave
                {
                    StorageRequirementSelections = new StorageRequirementSelections { TotalDataSize = 40, UserPreferredUnits = "TiB", SANProportion = new Proportion(0.25m), SnapReserve = new Proportion(0.2m), FractionalReserve = new Proportion(1m) },
                    DiskShelfAndOperatingSystemSelections = new DiskShelfAndOperatingSystemSelections { SelectedDrive = new FuzzyDrive { RawMarketingCapacity_GB = 2000, DriveType = GaldaLor.Synergy.CommonMath.DriveType.SATA }, SelectedShelf = new FuzzyShelf { Name = "DS4246", SlotCount = 24 }, SelectedOperatingSystem = "8.1.2 7-Mode" },
                    SelectedModel = new ModelInformation("FAS3240 HA", "8.1.2 7-Mode", 600, 1200, null),
                    LicenseOptionSelections = licenses,
                    SystemBuildOptionSelections = new SystemBuildOptions { MultiPathHighAvailability = true }
                },
                Results = new ResultsWeNeedToPresent
                {
                    Consumption = new DriveConsumptionInformation
                    {
                        ConsumedDisks = new DriveCountSummary(36, 8) { PolicyBasedSpareCount = 4 },
                        ConsumedShelvesAndPorts = new ShelfAndPortCountSummary { ExternalDiskCount = 48, ExternalShelfCount = 2, ExternalStackCount = 1, PortsConsumed = new Dictionary<ShelfConnectionType, int> { { ShelfConnectionType.SAS, 4 } } }
                    }
                }
            };
            // Format "N" writes the GUID as 32 hex digits without hyphens, so concurrent runs get
            // distinct files.
            string file = Path.Combine(Path.GetTempPath(), "qps-" + Guid.NewGuid().ToString("N") + ".doc");
            try
            {
                // ExportToWord reports success as a bool; a false here fails the test before any
                // text is read.
                Assert.True(new EngineWordExporter(gathered, "QPSOutputTemplate.doc").ExportToWord(file));
                string text = File.ReadAllText(file);

                Assert.Contains("75% NAS  /  25% SAN", text);
                Assert.Contains(">FAS3240 HA<", text);
                Assert.Contains(">20%<", text);
                Assert.Contains(">Yes<", text);           // MPHA
                Assert.Contains(">QSFP to QSFP Cable<", text);
                Assert.Contains(">4<", text);             // SAS ports, controller-to-shelf cables
                Assert.DoesNotContain("PCI card", text);  // no cards: the row goes
                Assert.Contains("(shelf to shelf)", text); // 2 * (2 shelves - 1 stack) = 2 cables
                // Splitting on a marker yields one more piece than there are occurrences, so
                // pieces minus one counts exact matches. Only one licence is checked, and the test
                // expects one Y and twelve N.
                Assert.Equal(1, text.Split(new[] { ">Y<" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(12, text.Split(new[] { ">N<" }, StringSplitOptions.None).Length - 1);
            }
            finally
            {
                // Runs even when an assertion throws, so temporary .doc files do not pile up.
                File.Delete(file);
            }
        }
    }
}

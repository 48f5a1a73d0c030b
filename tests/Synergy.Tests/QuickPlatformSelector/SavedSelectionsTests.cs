/*
 * Checks that the plug-in state saved in a scenario reads back through the loader's FixingBinder.
 * ReadBack serializes with a default BinaryFormatter and deserializes with the binder, which lets
 * the saved selection types through and refuses other types. The second test reaches the saver's
 * and loader's private methods by reflection, writing the inputs into a data root node and reading
 * them back from that node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using com.galdalor.pelnevan.synergy.pluginAPI;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.QuickPlatformSelector;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.QuickPlatformSelector
{
    /// <summary>The plugin state saved in a scenario is read back through the loader's binder.</summary>
    public class SavedSelectionsTests
    {
        /// <summary>
        /// Only the reading side uses the binder, so a refused type fails on deserialization, not
        /// on saving.
        /// </summary>
        private static object ReadBack(object saved)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, saved);
                stream.Position = 0;
                return new BinaryFormatter { Binder = new LoadsDataFromMyPortfolio.FixingBinder() }.Deserialize(stream);
            }
        }

        [Fact]
        public void SavedSelectionsReadBackAndOtherTypesAreRefused()
        {
            var inputs = new UserInputsAndSelectionsWeNeedToSave
            {
                StorageRequirementSelections = new StorageRequirementSelections { TotalDataSize = 40, UserPreferredUnits = "TiB", SANProportion = new Proportion(0.25m) },
                DiskShelfAndOperatingSystemSelections = new DiskShelfAndOperatingSystemSelections { SelectedDrive = new FuzzyDrive { RawMarketingCapacity_GB = 2000, DriveType = GaldaLor.Synergy.CommonMath.DriveType.SATA }, SelectedShelf = new FuzzyShelf { Name = "DS4246", SlotCount = 24 } },
                SelectedModel = new ModelInformation("FAS3240 HA", "8.1.2 7-Mode", 600, 1200, null),
                LicenseOptionSelections = new DefaultLicenseOptionFactory().LicenseOptions.Select(o => new LicenseOptionSelection { LicenseOption = o, IsChecked = true }).ToList(),
                SystemBuildOptionSelections = new SystemBuildOptions { MultiPathHighAvailability = true }
            };

            var copy = (UserInputsAndSelectionsWeNeedToSave)ReadBack(inputs);

            Assert.Equal(0.25m, copy.StorageRequirementSelections.SANProportion.Value);
            Assert.Equal(GaldaLor.Synergy.CommonMath.DriveType.SATA, copy.DiskShelfAndOperatingSystemSelections.SelectedDrive.DriveType);
            Assert.Equal(inputs.LicenseOptionSelections.Count(), copy.LicenseOptionSelections.Count());
            Assert.True(copy.SystemBuildOptionSelections.MultiPathHighAvailability);
            // A dictionary of versions is one of the types the binder refuses, and the refusal
            // shows as a SerializationException.
            Assert.Throws<SerializationException>(() => ReadBack(new Dictionary<string, Version> { { "a", new Version(1, 2) } }));
        }

        /// <summary>
        /// The smallest IGatheredEverything the saver accepts; its event ignores subscribers, since
        /// nothing here listens.
        /// </summary>
        private class Gathered : IGatheredEverything
        {
            public event PropertyChangedEventHandler PropertyChanged { add { } remove { } }
            public UserInputsAndSelectionsWeNeedToSave Inputs { get; set; }
            public ResultsWeNeedToPresent Results { get; set; }
        }

        /// <summary>
        /// The named method must be a private or internal instance method; an exception it throws
        /// arrives wrapped in TargetInvocationException.
        /// </summary>
        private static object Call(object target, string method, params object[] arguments)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, arguments);
        }

        [Fact]
        public void SelectionsSavedAsScenarioTextLoadBack()
        {
            // The plugin keeps its serialized inputs as the text of the sixth node of its selections.
            MyPortfolioDataRootNode data = MyPortfolioNodeFactory.Instance.createDataRootNode((ISynergyPlugin)null);
            // No plug-in is passed; only the data node is used by the calls below.
            var saver = new CopiesPluginDataToMyPortfolio(null, data);
            // The root nodes must exist in the data before the inputs can be persisted into them.
            Call(saver, "CreateAllRootNodes");
            var inputs = new UserInputsAndSelectionsWeNeedToSave { StorageRequirementSelections = new StorageRequirementSelections { TotalDataSize = 40, UserPreferredUnits = "TiB", SANProportion = new Proportion(0.25m) } };
            Call(saver, "PersistInputObject", new Gathered { Inputs = inputs });

            // The loader reads the inputs back from the same data node the saver wrote to.
            var copy = (UserInputsAndSelectionsWeNeedToSave)Call(new LoadsDataFromMyPortfolio(null), "GetPersistedUserInputsAndSelectionsWeNeedToSaveObjecte", data);

            Assert.Equal(40, copy.StorageRequirementSelections.TotalDataSize);
            Assert.Equal(0.25m, copy.StorageRequirementSelections.SANProportion.Value);
        }
    }
}

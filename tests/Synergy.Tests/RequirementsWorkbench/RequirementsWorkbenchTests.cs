using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.ViewModel;
using Xunit;
using RwbResources = GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties.Resources;

namespace GaldaLor.Synergy.Tests.RequirementsWorkbench
{
    // Under Mono no Requirement (a BelongsToModel) can be made, and every method naming a WPF type
    // (MessageBox, Visibility) fails to compile: these tests take the logic that needs neither. The
    // editors, apply/revert and the export wait in RequirementsWorkbenchModelTests.cs.pending.
    public class RequirementsWorkbenchTests
    {
        [Fact]
        public void EveryRequirementTypeHasItsOwnIdentifierNamedAsTheExportAndTheListExpectThem()
        {
            // The plug-in maps the imported types with ToDictionary by identifier (duplicates throw),
            // and the export engine and the list pick requirements by these names.
            var identifiers = new[]
            {
                RwbResources.CIFSRequirementsTypeIdentifier, RwbResources.CustomAppRequirementsTypeIdentifier,
                RwbResources.DatabaseRequirementsTypeIdentifier, RwbResources.ExchangeRequirementsTypeIdentifier,
                RwbResources.VirtualDesktopRequirementsTypeIdentifier, RwbResources.GenericRequirementsTypeIdentifier
            };
            Assert.Equal(6, identifiers.Distinct().Count());
            Assert.Equal(new[] { "CIFS", "Custom Application", "Database", "Exchange", "Virtual Desktop" }, identifiers.Take(5));
            // The keys the editors write are the ones the export reads.
            Assert.Equal("Application", RwbResources.ApplicationKey);
            Assert.Equal("AppInstanceName", RwbResources.ApplicationNameKey);
        }

        [Fact]
        public void AProfilePanelFillsOnlyItsOwnMissingKeysAndReadsTheStoredOnesBack()
        {
            var options = new OptionDictionary();
            options["UserType2"] = "Heavy";
            options["NumberOfUsers1"] = "7";

            var panel = new CIFSApplicationParametersViewModel(options, 2, null);

            Assert.Equal("Heavy", panel.UserType);
            Assert.Equal(1, panel.NumberOfUsers);
            Assert.Equal("1", options["SizeofHomeDirectory2"]);
            Assert.Equal("7", options["NumberOfUsers1"]);
            Assert.False(options.ContainsKey("UserType1"));
        }

        [Fact]
        public void AnEditorReopenedWithZeroProfilesOrWorkloadsOpensWithNoPanels()
        {
            // The parent view models need a Requirement, so they are made without their constructor
            // and given just the empty panel list the info view models fill.
            var custom = (CustomApplicationViewModel)FormatterServices.GetUninitializedObject(typeof(CustomApplicationViewModel));
            typeof(CustomApplicationViewModel).GetProperty("CustomApplicationParametersViewModels")
                .SetValue(custom, new ObservableCollection<CustomApplicationParametersViewModel>());
            var customOptions = new OptionDictionary();
            customOptions["NumberofWorkloads"] = "0";
            var cifs = (CIFSViewModel)FormatterServices.GetUninitializedObject(typeof(CIFSViewModel));
            typeof(CIFSViewModel).GetProperty("CIFSApplicationParametersViewModels")
                .SetValue(cifs, new ObservableCollection<CIFSApplicationParametersViewModel>());
            var cifsOptions = new OptionDictionary();
            cifsOptions["NumberofUserProfiles"] = "0";

            var customInfo = new CustomApplicationInfoViewModel(customOptions, custom);
            var cifsInfo = new CIFSApplicationInfoViewModel(cifsOptions, cifs);

            Assert.Equal(0, customInfo.NumberofWorkloads);
            Assert.Empty(custom.CustomApplicationParametersViewModels);
            Assert.Equal(0, cifsInfo.NumberofUserProfiles);
            Assert.Empty(cifs.CIFSApplicationParametersViewModels);
        }
    }
}

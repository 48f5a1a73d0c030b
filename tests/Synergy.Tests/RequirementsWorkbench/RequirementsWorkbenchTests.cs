using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.ViewModel;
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
    }
}

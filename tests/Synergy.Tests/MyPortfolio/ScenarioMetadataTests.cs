/*
 * Covers the copying and XML serialization of scenario and project metadata. Clone gives a
 * scenario a new identity and drops its last send receipt, while keeping its description.
 * XmlSerializer round-trips a project with its scenarios and customer addresses but not the
 * selection state, and Address compares by value, so a clone equals the original until a field
 * changes.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.MyPortfolio.Model;
using Xunit;

namespace GaldaLor.Synergy.Tests.MyPortfolio
{
    public class ScenarioMetadataTests
    {
        /// <summary>Duplicating a scenario: the copy's file is named by its GUID, so the GUID must be new.</summary>
        [Fact]
        public void CloneIsANewScenarioWithTheSameDescription()
        {
            var original = new ScenarioMetadata
            {
                Name = "Site A", Summary = "two systems", IsFlaged = true,
                CreateDate = new DateTime(2020, 1, 2), LastUpdatedDate = new DateTime(2020, 3, 4),
                LastSendToReceipt = new SendToReceipt(true, 200, "ok", "u-1", 2, "/r/u-1")
            };

            // Clone returns object, so the copy is cast back to a scenario.
            var copy = (ScenarioMetadata)original.Clone();

            // Files are named by GUID, so a shared GUID would make the copy overwrite the
            // original's file.
            Assert.NotEqual(original.GUID, copy.GUID);
            Assert.Equal("Site A", copy.Name);
            Assert.Equal("two systems", copy.Summary);
            Assert.True(copy.IsFlaged);
            Assert.Equal(original.CreateDate, copy.CreateDate);
            // The receipt stays with the original, as the next line proves: a copy has not been
            // sent anywhere yet.
            Assert.Null(copy.LastSendToReceipt);
            Assert.NotNull(original.LastSendToReceipt);
        }

        /// <summary>MyPortfolio.xml keeps a project's scenarios and the customer's addresses, not the tree state.</summary>
        [Fact]
        public void ProjectKeepsScenariosAndAddressesInXml()
        {
            var project = new Project { Name = "P" };
            // IsSelected is set to true here so that reading it back as false shows it is left out
            // of the XML.
            var scenario = new ScenarioMetadata { Name = "S", IsSelected = true, LastSendToReceipt = new SendToReceipt(true, 200, "ok", "u-1", 2, "/r") };
            project.AddScenario(scenario);
            var address = new Address { Type = Address.AddressType.Billing, City = "Springfield" };
            project.Customer.Addresses.Add(address);

            var serializer = new XmlSerializer(typeof(Project));
            var text = new StringWriter();
            serializer.Serialize(text, project);
            var back = (Project)serializer.Deserialize(new StringReader(text.ToString()));

            ScenarioMetadata read = back.Scenarios[0];
            Assert.Equal(scenario.GUID, read.GUID);
            Assert.False(read.IsSelected);
            Assert.Equal("u-1", read.LastSendToReceipt.UUID);
            // The deserialized address is a new object, so equality here is value equality.
            Assert.Equal(address, back.Customer.Addresses[0]);

            Address edited = address.Clone();
            Assert.Equal(address, edited);
            edited.City = "Shelbyville";
            // Changing one field after cloning breaks equality, so Equals compares at least the
            // city.
            Assert.NotEqual(address, edited);
        }
    }
}

/*
 * Checks model helpers that work on data rows and JSON rather than on model objects. It covers
 * shelf-port counting for a bound platform, both from the shipped data and from rows built by
 * hand, and the mapping from port type to shelf connection type. It also covers JSON converters
 * for a drive summary and enum fields, the serialization binder that redirects an old drive type
 * name, and a JSON helper that fills keys only where they are empty. Platform reads from the
 * shared, lazily loaded data manager, so the first test depends on the real platform tables.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Things.Json.Converters;
using GaldaLor.Synergy.Model.Things.Json.Helpers;
using Xunit;

namespace GaldaLor.Synergy.Tests.Model
{
    // Under Mono every model object (BelongsToModel) fails to construct: its constructor registers
    // with WindowsBase's PropertyChangedEventManager, which Mono does not implement. These tests
    // therefore go through the parts of the model that need no model object.
    public class ModelThingsTests
    {
        /// <summary>
        /// Looks the platform up by model name, then picks its row bound to the given OS version.
        /// </summary>
        private static DM.BoundPlatformOSRow Platform(string model, string version)
        {
            return LazyDataManagerLoader.DataManager.PlatformModel[model].VersionedSelves[version];
        }

        [Fact]
        public void ShelfPortsOfABoundPlatformAreItsOnBoardPortsPlusTheBestStorageCardInEveryController()
        {
            // PortCountsByType holds an entry for every connection type, including SATA, as the
            // checks below show.
            var counts = new BoundPlatformShelfPortCounter(Platform("FAS3240 HA", "8.2 Cluster-Mode")).PortCountsByType;

            // 4-port FC and SAS cards, 2 preferred slots each, 2 controllers: 16 ports per type.
            Assert.Equal(new BoundPlatformShelfPortCounter.PortCounts(8, 16), counts[ShelfConnectionType.FC]);
            Assert.Equal(24, counts[ShelfConnectionType.SAS].MaxPortsTotal);
            // SATA has an entry with a zero total rather than no entry at all.
            Assert.Equal(0, counts[ShelfConnectionType.SATA].MaxPortsTotal);

            // A platform with no cards offers its on-board ports only.
            var entry = new BoundPlatformShelfPortCounter(Platform("FAS2040 Single", "7.3.1")).PortCountsByType;
            // The first PortCounts value is the on-board count and the second the card count: with
            // no cards the second is 0.
            Assert.Equal(new BoundPlatformShelfPortCounter.PortCounts(2, 0), entry[ShelfConnectionType.FC]);
        }

        [Fact]
        public void APortTypeCountsAsFCBeforeSASAndOtherTypesHaveNoShelfConnection()
        {
            // CNA ports fall under FC.
            Assert.Equal(ShelfConnectionType.FC, BoundPlatformShelfPortCounter.GetShelfConnectionType(PortType.CNAPort));
            Assert.Equal(ShelfConnectionType.SAS, BoundPlatformShelfPortCounter.GetShelfConnectionType(PortType.SASInitiator));
            // A type with no shelf connection throws instead of mapping to a default.
            Assert.Throws<ArgumentOutOfRangeException>(() => BoundPlatformShelfPortCounter.GetShelfConnectionType(PortType.Ethernet));
        }

        [Fact]
        public void AStorageCardWithNeitherFCNorSASPortsIsLeftOutOfTheShelfPortCount()
        {
            // Builds by hand only the rows the counter reads: a platform with on-board FC and SAS
            // ports, its OS binding, and one card bound to it in the Storage category.
            var dm = new DM();
            var platform = dm.PlatformModel.NewPlatformModelRow();
            platform.PlatformModelId = 1;
            platform.Name = "FAS0000";
            platform.IsHighAvailability = "no";
            // These on-board counts, 4 FC and 2 SAS, are exactly what comes back below.
            platform.FCPortCount = 4;
            platform.SASPortCount = 2;
            dm.PlatformModel.AddPlatformModelRow(platform);
            var boundPlatform = dm.BoundPlatformOS.NewBoundPlatformOSRow();
            boundPlatform.BoundPlatformOSId = 1;
            boundPlatform.PlatformModelRow = platform;
            dm.BoundPlatformOS.AddBoundPlatformOSRow(boundPlatform);
            var media = dm.MediaType.NewMediaTypeRow();
            media.MediaTypeId = 1;
            media.Name = "10GbE";
            dm.MediaType.AddMediaTypeRow(media);
            var category = dm.CardCategory.NewCardCategoryRow();
            category.CardCategoryId = 1;
            // Because the card is in the Storage category, the category alone does not exclude it.
            // Its 10GbE media type is what keeps it out of the count.
            category.CardCategory = "Storage";
            dm.CardCategory.AddCardCategoryRow(category);
            var card = dm.Card.NewCardRow();
            card.CardId = 1;
            card.PortCount = 2;
            card.MediaTypeRow = media;
            dm.Card.AddCardRow(card);
            var binding = dm.BoundPlatformOSCard.NewBoundPlatformOSCardRow();
            binding.BoundPlatformOSCardId = 1;
            binding.BoundPlatformOSRow = boundPlatform;
            binding.CardRow = card;
            binding.CardCategoryRow = category;
            dm.BoundPlatformOSCard.AddBoundPlatformOSCardRow(binding);

            var counts = new BoundPlatformShelfPortCounter(boundPlatform).PortCountsByType;

            // The Ethernet card offers no shelf ports, so only the on-board ones count.
            Assert.Equal(new BoundPlatformShelfPortCounter.PortCounts(4, 0), counts[ShelfConnectionType.FC]);
            Assert.Equal(new BoundPlatformShelfPortCounter.PortCounts(2, 0), counts[ShelfConnectionType.SAS]);
        }

        [Fact]
        public void AnAggregatesIntendedDriveCapacityRoundTripsThroughJson()
        {
            var converter = new AggregateIntendedDriveCapacityConverter();
            // The values as the checks read them: 10 k RPM, 600 raw marketing, 560 right-sized.
            // The last value, 572, does not survive the round trip.
            var intended = new DriveSummary(DriveType.FC_SAS, 10, 600, 560, 572);

            var json = converter.ConvertFieldForJson(intended, null);
            // Drive types are written as lower-case tokens such as fc_sas.
            Assert.Equal("fc_sas", json["drivetype"]);
            // The JSON is turned into text and parsed again, so the read side sees what saved text
            // would hold, not the object just built.
            var read = converter.ConvertJsonForField((JsonObject)SimpleJson.DeserializeObject(json.ToString()), null);

            Assert.Equal(DriveType.FC_SAS, read.DriveType);
            Assert.Equal(10m, read.RotationalSpeed_kRPM);
            Assert.Equal(600m, read.RawMarketingCapacity.Value);
            // Only the right-sized capacity is written, so it comes back in place of the high one.
            Assert.Equal(560m, read.HighPhysCapacity.Value);
            // A null drive summary gives null rather than an empty JSON object.
            Assert.Null(converter.ConvertFieldForJson(null, null));
        }

        [Fact]
        public void EnumFieldsAreWrittenAsTheirJsonTokensAndUnknownTokensAreRefused()
        {
            var aggregateTypes = new AggregateTypeConverter();
            // The tokens are not the enum names: Large64Bit is written as "64bit".
            Assert.Equal("64bit", aggregateTypes.ConvertFieldForJson(AggregateType.Large64Bit, null));
            Assert.Equal(AggregateType.Standard32Bit, aggregateTypes.ConvertJsonForField("32bit", null));
            // Token matching is case-sensitive: "64BIT" is refused with
            // ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => aggregateTypes.ConvertJsonForField("64BIT", null));

            var roles = new ConstituentRoleTypeConverter();
            // Every ConstituentRoleType value must survive a write followed by a read. A new
            // member the converter cannot both write and read back fails this test.
            foreach (ConstituentRoleType role in Enum.GetValues(typeof(ConstituentRoleType)))
            {
                Assert.Equal(role, roles.ConvertJsonForField(roles.ConvertFieldForJson(role, null), null));
            }
        }

        [Fact]
        public void SavedScenariosNamingTheOldDriveClassLoadAsPhysicalDrives()
        {
            // The binder maps the old name Drive to PhysicalDrive, including where it appears as a
            // generic type argument. Other names, such as Shelf, bind as usual.
            var binder = new ScenarioModelSerializationBinder();
            var assembly = typeof(PhysicalDrive).Assembly.FullName;

            Assert.Equal(typeof(PhysicalDrive), binder.BindToType(assembly, "GaldaLor.Synergy.Model.Things.Drive"));
            Assert.Equal(typeof(ReadOnlyNotifiableCollection<PhysicalDrive>), binder.BindToType(assembly,
                "GaldaLor.Synergy.Core.ModelSupport.ReadOnlyNotifiableCollection`1[[GaldaLor.Synergy.Model.Things.Drive, " + assembly + "]]"));
            Assert.Equal(typeof(Shelf), binder.BindToType(assembly, "GaldaLor.Synergy.Model.Things.Shelf"));
        }

        [Fact]
        public void BillOfMaterialsKeysAreFilledOnlyWhereEmpty()
        {
            var json = new JsonObject();
            json["shelf_model"] = "DS4246";
            json["rack_units"] = "";

            // shelf_model already holds DS4246 and keeps it. rack_units holds an empty string,
            // counts as empty and becomes 4. shelf_type is missing and is added.
            json.AddOrUpdateJsonKeyInObject("shelf_model", "DS2246");
            json.AddOrUpdateJsonKeyInObject("rack_units", 4);
            json.AddOrUpdateJsonKeyInObject("shelf_type", "DS4246");

            Assert.Equal("DS4246", json["shelf_model"]);
            Assert.Equal(4, json["rack_units"]);
            Assert.Equal("DS4246", json["shelf_type"]);
        }
    }
}

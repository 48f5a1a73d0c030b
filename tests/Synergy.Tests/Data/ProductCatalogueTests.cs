/*
 * Reads the shared product catalogue data set and checks the helpers that answer questions about
 * its rows. These cover which shelves and drives a platform-and-release binding supports, and how
 * shelf names map to a shelf class and connection. They also cover how platform models are found
 * by platform and configuration flags, and how cards, switches and drives describe themselves.
 * Every test uses the one instance the lazy loader hands out.
 */
using System.Linq;
using GaldaLor.Synergy.Data;
using Xunit;

namespace GaldaLor.Synergy.Tests.Data
{
    public class ProductCatalogueTests
    {
        private static DM Catalogue
        {
            get { return LazyDataManagerLoader.DataManager; }
        }

        [Fact]
        public void LoaderGivesOneCatalogueWhosePlatformBindingsReachTheirReleasesShelvesAndDrives()
        {
            // Reading the loader twice yields the same object, so the catalogue is built once and
            // shared by the tests.
            Assert.Same(Catalogue, LazyDataManagerLoader.DataManager);

            // Models are indexed by full name, and each model's versioned bindings are indexed by
            // release name.
            DM.BoundPlatformOSRow clustered = Catalogue.PlatformModel["FAS3240 HA"].VersionedSelves["8.2 Cluster-Mode"];
            Assert.True(clustered.IsClusteredOntap());
            Assert.False(Catalogue.PlatformModel["FAS3240 HA"].VersionedSelves["8.2 7-Mode"].IsClusteredOntap());
            Assert.Contains(clustered.GetCompatibleShelves(), s => s.ShelfName == "DS4246");
            Assert.Contains(clustered.GetCompatibleDrives(), d => d.DriveType == "SSD");

            // The 144GB FC drive is past its end of availability: listed only when asked for.
            DM.BoundPlatformOSRow old = Catalogue.OperatingSystemRelease.FindByFamilyAndVersion("ONTAP", "7.3.1").Platforms["FAS3140 HA"];
            Assert.DoesNotContain(old.GetCompatibleDrives(), d => d.PartNumber == "X278A");
            Assert.Contains(old.GetCompatibleDrives(true), d => d.PartNumber == "X278A");
            // The platform model itself is also reported as past its known end of availability.
            Assert.True(old.PlatformModelRow.IsPastKnownEndOfAvailability());

            // The embedded shelf of a FAS2040 takes only the drives its bindings mark as embeddable.
            DM.BoundPlatformOSRow entry = Catalogue.PlatformModel["FAS2040HA"].VersionedSelves["8.1.2 7-Mode"];
            Assert.Equal(new[] { "DS12" }, entry.GetCompatiblEmbeddedShelves().Select(s => s.ShelfName));
            DM.ShelfRow ds12 = Catalogue.Shelf.FindByShelfName("DS12");
            DM.DriveRow sata = Catalogue.Drive.Single(d => d.PartNumber == "X306A");
            // The same shelf and drive pair is invalid for the single-controller model on the
            // older release yet valid for the entry binding, so validity depends on the binding
            // and not on the parts alone.
            Assert.True(Catalogue.PlatformModel["FAS2040 Single"].VersionedSelves["7.3.1"].IsEmbeddedShelfDrivePlatformOsBindingInvalid(ds12, sata));
            Assert.False(entry.IsEmbeddedShelfDrivePlatformOsBindingInvalid(ds12, sata));
        }

        [Fact]
        public void ShelfClassComesFromTheNameWithTheDS14Fallbacks()
        {
            Assert.Equal(ShelfClass.DS4246, Catalogue.Shelf.FindByShelfName("DS4246").GetClass());
            Assert.Equal(6, ExtendsShelfRow.GetConnectionSpeed(Catalogue.Shelf.FindByShelfName("DS4246")));

            DM.ShelfRow fc = Catalogue.Shelf.FindByShelfName("DS14-Mk4-FC");
            Assert.Equal(ShelfClass.DS14, fc.GetClass());
            Assert.Equal(ShelfConnectionType.FC, fc.GetConnectionType());
            Assert.Equal(6, fc.GetMaxShelfId());
            Assert.Equal(ShelfConnectionType.SATA, ExtendsShelfRow.GetDriveType(Catalogue.Shelf.FindByShelfName("DS14-Mk2-AT")));
            Assert.Contains(Catalogue.PlatformModel["FAS3140 HA"].VersionedSelves["7.3.1"], fc.GetBoundPlatformOSThatSupportShelf());

            // A fresh, empty data set supplies the scratch row, so renaming it leaves the shared
            // catalogue untouched; NewShelfRow does not add the row to any table.
            var shelves = new DM().Shelf;
            DM.ShelfRow early = shelves.NewShelfRow();
            early.ShelfName = "DiskShelf14";
            // A name spelled out this way still maps to the DS14 class.
            Assert.Equal(ShelfClass.DS14, early.GetClass());
            early.ShelfName = "XS99";
            // An unknown name gives no class, and asking such a row for its connection type
            // throws.
            Assert.Null(early.GetClass());
            Assert.Throws<System.NotImplementedException>(() => early.GetConnectionType());
        }

        [Fact]
        public void FourCharacterDSShelvesHaveNoKnownConnectionSpeed()
        {
            // A shelf name only four characters long gets speed 0, meaning no known speed, while
            // the longer name reports 6.
            Assert.Equal(0, Catalogue.Shelf.FindByShelfName("DS12").ConnectionSpeed());
            Assert.Equal(6, Catalogue.Shelf.FindByShelfName("DS4246").ConnectionSpeed());
        }

        [Fact]
        public void PlatformModelsAreFoundByPlatformAndConfiguration()
        {
            DM.PlatformModelDataTable models = Catalogue.PlatformModel;
            // The flags choose among the configurations of one platform. This combination gives
            // the fabric cluster model, a false second argument gives the single-controller model,
            // and a true third argument gives another HA variant.
            DM.PlatformModelRow fabric = models.FindModelConsideringWhetherSystemIsClustered("FAS3240", true, false, true, false);
            Assert.Equal("FAS3240 Fabric MetroCluster", fabric.Name);
            Assert.True(fabric.IsMetroCluster());
            Assert.Equal("FAS3240 Single", models.FindModelConsideringWhetherSystemIsClustered("FAS3240", false).Name);
            Assert.Equal("FAS3240 HA IOXM", models.FindModelConsideringWhetherSystemIsClustered("FAS3240", true, true).Name);
            Assert.Equal(2, models.FindModelConsideringWhetherSystemIsClustered("FAS3240", true).GetControllerCount());
            // An unknown platform makes this search return null, while the name indexer throws
            // instead.
            Assert.Null(models.FindModelConsideringWhetherSystemIsClustered("FAS9999", true));
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => models["FAS9999 HA"]);

            Assert.True(models["FAS2040 Single"].IsEmbedded());
            Assert.Equal("E-Series", models["E2660 Duplex"].GetPlatformTypeName());
            Assert.Equal("V-Series", models["V3240 HA"].GetPlatformTypeName());
            // The lookup identifiers run from the full model name to ever shorter forms.
            Assert.Equal(new[] { "FAS3240 HA", "FAS3240", "FAS3200" }, models["FAS3240 HA"].GetIdentifiersForImageLookups());
        }

        [Fact]
        public void CardsSwitchesAndDrivesDescribeThemselves()
        {
            InitiatorDetails sas = Catalogue.SysConfigCard.First(c => c.Name == "X2065A").GetInitiatorDetails();
            Assert.Equal(ShelfConnectionType.SAS, sas.ShelfConnectionType);
            Assert.Equal(4, sas.PortCount);

            Assert.Equal("Brocade 6510", Catalogue.Switch.First(s => s.SDS_ModelName == "6510").GetEnvProductConfigData().ConfigName);

            DM.DriveRow drive = Catalogue.Drive.First(d => d.PartNumber == "X306A");
            // The flag controls whether the part number is appended in parentheses.
            Assert.Equal("2 TB SATA (X306A)", drive.GetDriveDisplayName(true));
            Assert.Equal("2 TB SATA", drive.GetDriveDisplayName(false));
        }
    }
}

/*
 * Builds and saves the portable model of storage systems. Systems are made from catalogue rows or
 * from imported controller IDs; an import that names the partner controller puts both controllers
 * of a pair into one system, and a later import by ID alone finds the existing controller.
 * SavedPortableModel turns a model into bytes and back, with each volume's consumption information
 * and snapshots carried in encoded columns, and bytes that are no model fail its sanity check.
 * ConsumptionInformation reads its own XML element and leaves the reader at the next sibling.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Portability;
using Xunit;

namespace GaldaLor.Synergy.Tests.Portability
{
    public class PortableModelTests
    {
        [Fact]
        public void BuildsASystemOfShelvesAndDisksFromTheCatalogue()
        {
            // The first platform and drive rows of the catalogue are enough here; the test only
            // compares against whatever they hold.
            DM catalogue = LazyDataManagerLoader.DataManager;
            DM.PlatformModelRow platform = catalogue.PlatformModel.First();
            DM.DriveRow drive = catalogue.Drive.First();

            PortableModel model = new PortableModel();
            // The controller names are given in order, and the system's controller rows come back
            // in that order.
            PortableModel.StorageSystemRow system = model.AddNewSystem(platform, new[] { "North1a", "North1b" });
            PortableModel.ShelfRow shelf = system.AddShelfByModelIdentifier("DS4243");
            // Filling the shelf puts one disk of this part number in each of its 24 bays, numbered
            // 0 to 23.
            shelf.FillWithDisks(drive.PartNumber);

            Assert.Equal(platform.Name, system.PlatformModel.Name);
            Assert.Equal(new[] { "North1a", "North1b" }, system.GetControllerRows().Select(c => c.Name));
            Assert.Equal("DS4243", shelf.ShelfModel.ShelfName);
            Assert.Equal(Enumerable.Range(0, 24), shelf.GetDiskDriveRows().Select(d => d.ShelfBay).OrderBy(b => b));
            Assert.All(shelf.GetDiskDriveRows(), d => Assert.Equal(drive.DriveId, d.DriveModel.DriveId));
            // Freshly added disks belong to no controller, so all 24 count as unowned.
            Assert.Equal(24, system.UnOwnedDiskDrives.Count());
        }

        [Fact]
        public void BothControllersOfAPairLandInOneSystem()
        {
            PortableModel model = new PortableModel();
            // The arguments are the platform name, the controller's own system ID and its
            // partner's.
            PortableModel.ControllerRow first = model.AssertNewSystemFromImport("FAS3240", "1001", "1002");
            // The partner's import names the IDs the other way round, yet lands in the first
            // controller's system.
            PortableModel.ControllerRow second = model.AssertNewSystemFromImport("FAS3240", "1002", "1001");

            Assert.Same(first.StorageSystemRow, second.StorageSystemRow);
            Assert.Equal(2, first.StorageSystemRow.GetControllerRows().Length);
            Assert.Same(second, first.StorageSystemRow.GetControllerBySystemId("1002"));
            // With no model and no partner, the call only looks up the controller by ID and
            // returns the same row.
            Assert.Same(first, model.AssertNewSystemFromImport(null, "1001"));
        }

        [Fact]
        public void SavedModelReadsBackFromItsXml()
        {
            PortableModel model = new PortableModel();
            PortableModel.ControllerRow controller = model.AssertNewSystemFromImport("FAS3240", "1001");
            controller.Name = "filer1";
            // Tables are reached through DataSet.Tables: the test project does not reference System.Data.DataSetExtensions.
            PortableModel.VolumeRow volume = (PortableModel.VolumeRow)model.Tables["Volume"].NewRow();
            volume.Name = "vol0";
            volume.ControllerRow = controller;
            model.Tables["Volume"].Rows.Add(volume);
            // The consumption object is read from the row, edited, and then assigned back to the
            // row's encoded column.
            ConsumptionInformation consumption = volume.VolumeConsumptionInformation;
            consumption.UsedByData = 130;
            consumption.ClonesName = "vol0_clone";
            volume.EncodedConsumptionInformation = consumption;
            // One snapshot with the mirror flag set, so the flag must survive the save.
            volume.ImportedSnapShots = new[] { new SnapShotInfo { Name = "nightly.0", Month = "Mar", Day = 4, SnapMirror = true } };

            byte[] bytes = new SavedPortableModel(model).SavedBytes;
            // The model is rebuilt from bytes alone, so every value checked below went through the
            // saved form.
            PortableModel loaded = new SavedPortableModel(bytes).PortableModel;

            // The lookup by system ID reaches the loaded controller without knowing its row
            // position.
            PortableModel.ControllerRow loadedController = loaded.AssertNewSystemFromImport(null, "1001");
            PortableModel.VolumeRow loadedVolume = loadedController.GetVolumeRows().Single();
            Assert.Equal("filer1", loadedController.Name);
            Assert.Equal("FAS3240", loadedController.StorageSystemRow.ImportedModel);
            Assert.Equal("vol0", loadedVolume.Name);
            Assert.Equal(130, loadedVolume.VolumeConsumptionInformation.UsedByData);
            Assert.Equal("vol0_clone", loadedVolume.VolumeConsumptionInformation.ClonesName);
            SnapShotInfo snapshot = loadedVolume.ImportedSnapShotsDetails.Single();
            Assert.Equal("nightly.0", snapshot.Name);
            Assert.True(snapshot.SnapMirror);
        }

        [Fact]
        public void ConsumptionReadsItsAttributesAndMovesPastItsElement()
        {
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text))
            {
                // The consumption element is written between a parent and a sibling, so the
                // reader's final position can be checked.
                writer.WriteStartElement("Volume");
                writer.WriteStartElement("EncodedConsumptionInformation");
                new ConsumptionInformation { UsedByData = 130, ClonesName = "vol0_clone" }.WriteXml(writer);
                writer.WriteEndElement();
                writer.WriteElementString("EncodedSnapShots", "");
                writer.WriteEndElement();
            }
            XmlReader reader = XmlReader.Create(new StringReader(text.ToString()));
            reader.ReadToDescendant("EncodedConsumptionInformation");

            ConsumptionInformation read = new ConsumptionInformation();
            // ReadXml starts on the consumption element and must consume it completely.
            read.ReadXml(reader);

            Assert.Equal(130, read.UsedByData);
            Assert.Equal("vol0_clone", read.ClonesName);
            // Landing on the next sibling shows ReadXml moved past its end tag, which a caller
            // reading the following column relies on.
            Assert.Equal("EncodedSnapShots", reader.LocalName);
        }

        [Fact]
        public void BytesThatAreNoModelFailTheSanityCheck()
        {
            // Building from bytes does not check them; the failure comes only when the model is
            // asked for.
            SavedPortableModel saved = new SavedPortableModel(Encoding.UTF8.GetBytes("not a model"));

            Assert.Throws<PortableModelSanityCheckFailure>(() => saved.PortableModel);
        }
    }
}

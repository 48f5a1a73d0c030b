using System.Data;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.Model.Translation.SDS4ToSDS5;
using Xunit;

namespace GaldaLor.Synergy.Tests.Translation
{
    /// <summary>
    /// The SDS4 data set that TranslatesSDS4DataToSDS5 reads from a scenario's old plug-in state.
    /// (Its translation into a scenario model builds model objects, which need WindowsBase's weak
    /// event managers; Mono has none, so that step is not run here.)
    /// </summary>
    public class Sds4DataSetTests
    {
        private static DataRow Add(DataSet data, string table, params object[] columnsAndValues)
        {
            DataRow row = data.Tables[table].NewRow();
            for (int i = 0; i < columnsAndValues.Length; i += 2)
            {
                row[(string)columnsAndValues[i]] = columnsAndValues[i + 1];
            }
            data.Tables[table].Rows.Add(row);
            return row;
        }

        [Fact]
        public void SavedSds4DataReadsBackWithTheRowsAndPathsTheTranslationWalks()
        {
            // Tables are reached through DataSet.Tables: the test project does not reference System.Data.DataSetExtensions.
            FilerDataSet saved = new FilerDataSet();
            Add(saved, "StorageSystem", "ClusterID", 1);
            Add(saved, "Filer", "FilerID", 10, "ClusterID", 1, "Hostname", "north1", "SerialNumber", "7001");
            Add(saved, "Filer", "FilerID", 11, "ClusterID", 1, "Hostname", "north2", "SerialNumber", "7002");
            Add(saved, "Aggregate", "AggregateID", 5, "FilerID", 10, "Name", "aggr1");
            DataRow volume = Add(saved, "FlexVol", "FilerID", 10, "AggregateID", 5, "Name", "vol1", "Size", 200L);
            DataRow mirror = Add(saved, "FlexVol", "FilerID", 11, "Name", "vol1_mirror");
            Add(saved, "Qtree", "QtreeID", 3, "FilerID", 10, "VolumeID", volume["FlexVolID"], "Name", "q1");
            Add(saved, "LUN", "LUNID", 1, "FilerID", 10, "VolumeID", volume["FlexVolID"], "Name", "lun0", "Size", 20L, "Unit", "GB");
            Add(saved, "LUN", "LUNID", 2, "FilerID", 10, "VolumeID", volume["FlexVolID"], "QtreeID", 3, "Name", "lun1");
            Add(saved, "SnapMirror", "SrcFilerID", 10, "SrcVolumeID", volume["FlexVolID"], "DestFilerID", 11, "DestVolumeID", mirror["FlexVolID"]);
            Add(saved, "Options", "FilerID", 10, "Name", "cifs.audit.enable");
            MemoryStream stream = new MemoryStream();
            saved.WriteXml(stream);
            stream.Position = 0;

            // Read as the translation reads it: constraints off while loading, then back on.
            FilerDataSet read = new FilerDataSet();
            read.EnforceConstraints = false;
            read.ReadXml(stream);
            read.EnforceConstraints = true;

            FilerDataSet.StorageSystemRow system = (FilerDataSet.StorageSystemRow)read.Tables["StorageSystem"].Rows[0];
            FilerDataSet.FilerRow filer = system.GetFilerRows().Single(f => f.Hostname == "north1");
            Assert.Equal("7001", filer.SerialNumber);
            FilerDataSet.FlexVolRow readVolume = filer.GetAggregateRows().Single().GetFlexVolRows().Single();
            Assert.Equal("vol1", readVolume.Name);
            Assert.Equal(200L, readVolume.Size);
            // Columns left unset read their defaults: 20% snap reserve, 2 nightly snapshots.
            Assert.Equal(0.2, readVolume.SnapReserve);
            Assert.Equal((ushort)2, readVolume.NightlySnapshots);
            Assert.Equal("north1", readVolume["expController"]);
            // A LUN's full path is its volume's, then its qtree's if it has one, then its name.
            Assert.Equal(new[] { "/vol/vol1/lun0", "/vol/vol1/q1/lun1" }, readVolume.GetLUNRows().Select(l => l.expFullPath).OrderBy(p => p));
            FilerDataSet.LUNRow qtreeLun = readVolume.GetLUNRows().Single(l => l.QtreeRow != null);
            Assert.Equal("q1", qtreeLun.expQTree);
            Assert.True(qtreeLun.IsTypeNull());

            FilerDataSet.SnapMirrorRow link = (FilerDataSet.SnapMirrorRow)read.Tables["SnapMirror"].Rows[0];
            Assert.Equal("north1", link.FilerRowByFK_Filer_SnapMirror.Hostname);
            Assert.Equal("north2", link.FilerRowByFK_Filer_SnapMirror1.Hostname);
            Assert.Equal("vol1_mirror", link.FlexVolRowByFK_FlexVol_SnapMirror1.Name);
            Assert.Null(link.QtreeRow);

            // An option saved without a value reads as null text; an unset number throws.
            FilerDataSet.OptionsRow option = filer.GetOptionsRows().Single();
            Assert.True(option.IsValueNull());
            Assert.Null(option.Value);
            Assert.Throws<StrongTypingException>(() => qtreeLun.BackupsToRetain);
        }
    }
}

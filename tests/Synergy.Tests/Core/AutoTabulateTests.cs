/*
 * Shows that tab-separated export takes its column names and cells from each item's own JSON
 * state. The output is one header line, then each item's values joined by tabs and followed by a
 * blank line, with a ruler of equals signs between items.
 */
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Core.ModelSupport.Tabular;
using Xunit;

namespace GaldaLor.Synergy.Tests.Core
{
    public class AutoTabulateTests
    {
        // Stands for a volume: the storage containers' TSV copy (CopyVolumesToTSVCommand) tabulates
        // the volumes through their own JSON state, in tabular mode and without their children.
        class Vol : IPopulateJsonObject
        {
            public string Name { get; set; }
            public long Size { get; set; }

            public void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings)
            {
                // These asserts fail the test if the tabulator asks for any mode other than
                // tabular JSON, or asks for child items.
                Assert.Equal(OutputMode.TabularJson, settings.TargetOutputMode);
                Assert.False(settings.ShouldIncludeChildrenOfType<Vol>());
                AutoJson.SaveStateToJsonObject(this, json, settings);
            }

            public void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
            {
                AutoJson.LoadStateFromJsonObject(this, json, settings);
            }
        }

        [Fact]
        public void VolumesBecomeOneHeaderAndATabbedRowEachWithARulerBetween()
        {
            var text = AutoTabulate.ConvertToTSV(new[] { new Vol { Name = "vol0", Size = 10 }, new Vol { Name = "vol1", Size = 20 } }, true);

            // Line endings are normalized before splitting, so the pieces are the same whichever
            // newline the writer used.
            Assert.Equal(new[] { "name\tsize", "vol0\t10", "", new string('=', 66), "vol1\t20", "" },
                text.Replace("\r\n", "\n").Split('\n'));
        }
    }
}

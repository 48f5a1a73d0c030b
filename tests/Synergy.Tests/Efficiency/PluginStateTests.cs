/*
 * Saves an engine to its serialized form and loads it back. It checks that the workloads and their
 * values survive, and that edits made after loading set ModifiedByUser again; loading null gives
 * null.
 */
using System.Linq;
using GaldaLor.Synergy.EfficiencyPlugin;
using GaldaLor.Synergy.EfficiencyPlugin.Logic;
using Xunit;

namespace GaldaLor.Synergy.Tests.Efficiency
{
    public class PluginStateTests
    {
        [Fact]
        public void SavedEngineComesBackWithItsWorkloadsAndTracksChangesAgain()
        {
            var engine = EfficiencyEngineTests.EngineWithTwoWorkloads();
            engine.GetResultsForYearForGaldaLor(1);

            var loaded = EfficiencyPluginState.LoadEngine(EfficiencyPluginState.SerializeEngine(engine));

            // The names are sorted because the test does not rely on the order in which use cases
            // come back.
            Assert.Equal(new[] { "database", "file sharing" }, loaded.UseCases.Select(u => u.Name).OrderBy(n => n).ToArray());
            var database = (GenericUseCase)loaded.UseCases.Single(u => u.Name == "database");
            Assert.Equal(4m, database.DataSize_TiB);
            loaded.ModifiedByUser = false;
            database.DataSize_TiB = 8m;
            Assert.True(loaded.ModifiedByUser);
            Assert.Null(EfficiencyPluginState.LoadEngine(null));
        }
    }
}

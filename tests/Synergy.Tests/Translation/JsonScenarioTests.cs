using System;
using GaldaLor.Synergy.Model.Translation;
using Xunit;

namespace GaldaLor.Synergy.Tests.Translation
{
    /// <summary>
    /// The JSON import (MyPortfolio.Interface's .tclip import). Only the paths that end before a model object is
    /// built run here: model objects need WindowsBase's weak event managers, which Mono lacks.
    /// </summary>
    public class JsonScenarioTests
    {
        [Fact]
        public void JsonThatIsNoObjectOrHoldsNoArrayOfHaGroupsIsRefused()
        {
            var importer = new TranslatesJsonModelToScenarioModel();

            Exception notAnObject = Assert.Throws<Exception>(() => importer.PopulateScenarioModelFromMinimumJsonSpecification("[1, 2]", null));
            Assert.Contains("Could not convert incoming json into a model", notAnObject.Message);
            Assert.Throws<ArgumentException>(() => importer.PopulateScenarioModelFromMinimumJsonSpecification("{ \"hagroups\": { } }", null));
        }

        [Fact]
        public void AnHaGroupWhoseSystemTheCatalogueLacksIsRefusedByItsModel()
        {
            var importer = new TranslatesJsonModelToScenarioModel();
            string json = "{ \"hagroups\": [ { \"_x_bom\": { \"system\": { \"_model\": \"FAS0000 HA\", \"_version\": \"8.2 7-Mode\" }, " +
                          "\"shelves\": [ { \"shelf_model\": \"DS4243\", \"count\": 2, \"drives\": [ { \"drive_model\": \"X306A\", \"count\": 24 } ] } ] } } ] }";

            var refused = Assert.Throws<ArgumentOutOfRangeException>(() => importer.PopulateScenarioModelFromMinimumJsonSpecification(json, null));
            Assert.Contains("Invalid controller model FAS0000 HA specified", refused.Message);
        }
    }
}

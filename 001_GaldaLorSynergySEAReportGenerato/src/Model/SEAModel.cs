/*
 * Everything the Storage Efficiency Analyzer view works on: the scenario it was opened in and the
 * storage systems added to the report.
 */
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.SEA.Model
{
    public class SEAModel
    {
        public SEAModel(ScenarioModel scenarioModel)
        {
            ScenarioModel = scenarioModel;
            StorageSystems = new ObservableCollection<StorageSystem>();
        }

        public ScenarioModel ScenarioModel { get; private set; }

        public ObservableCollection<StorageSystem> StorageSystems { get; private set; }
    }
}

/*
 * Backs the storage system grid: the SEAModel's storage systems with the project and scenario the
 * report is named after. When the grid's list becomes empty (rows deleted), the Generate Report
 * button is turned off through DisableGenerateReportButton.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.SEA.Model;

namespace GaldaLor.Synergy.SEA.ViewModel
{
    public class StorageSystemGridViewModel
    {
        public StorageSystemGridViewModel(SEAModel seaModel, Project project, ScenarioMetadata scenario)
        {
            Project = project;
            Scenario = scenario;
            StorageSystems = seaModel.StorageSystems;
            StorageSystems.CollectionChanged += StorageSystems_CollectionChanged;
        }

        public ObservableCollection<StorageSystem> StorageSystems { get; private set; }

        public Project Project { get; private set; }

        public ScenarioMetadata Scenario { get; private set; }

        public Action DisableGenerateReportButton { get; set; }

        private void StorageSystems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (StorageSystems.Count == 0 && DisableGenerateReportButton != null)
            {
                DisableGenerateReportButton();
            }
        }
    }
}

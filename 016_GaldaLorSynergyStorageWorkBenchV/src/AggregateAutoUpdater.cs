/*
 * Keeps a storage system's aggregates in step with its auto-build setting and with changes to
 * system options. The constructor subscribes to both the settings SettingChanged event and the
 * options PropertyChanged event, so an instance reacts for as long as those publishers live. A
 * change to the setting for this system may prompt the user, delete aggregates and rebuild. A
 * change to a listed option removes non-imported aggregates and rebuilds, but only while
 * auto-build is on.
 */
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.Model;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public class AggregateAutoUpdater
    {
        StorageSystem system;
        StorageWorkbenchSettings mysetting;
        OptionsViewModelBase optionsViewModel;
        string aggrType;

        public AggregateAutoUpdater(StorageSystem system, StorageWorkbenchSettings setting, OptionsViewModelBase options )
        {
            this.system = system;
            mysetting = setting;
            this.optionsViewModel = options;
            AttachEvents();
            // The word used in the prompts is "volume group" when IsESeries is true and
            // "aggregate" otherwise; the format strings add the "s" for the plural.
            aggrType = ExtendsStorageSystem.IsESeries(this.system) ? "volume group" : "aggregate";
        }
       
        private void AttachEvents()
        {
            mysetting.SettingChanged += AutoAggregateSettingChanged;
            optionsViewModel.PropertyChanged += SystemOptionsChanged;
        }

        private void AutoAggregateSettingChanged(object sender, PropertyChangedEventArgs e)
        {            
            // The settings event is raised with the changed system as sender, so changes for other
            // systems are ignored here.
            if (((StorageSystem)sender).Equals(this.system))
            {
                AutoAggregateBuildSetting setting = mysetting.GetSystemAutoAggrBuildSetting(this.system);
                if (setting.AutoAggregateBuild)
                {
                    // When auto-build is on and manually created aggregates exist, answering No to
                    // "keep" deletes them. Without such aggregates, existing ones are deleted with
                    // no prompt.
                    if (this.system.HasManualCreatedAggregate(setting.AutoAggregateBuild))
                    {
                        string info = string.Format("There are {0}s already created. Do you want to keep those {0}?",aggrType);
                        MessageBoxResult result = MessageBox.Show(info, "Confirm Auto Creation", MessageBoxButton.YesNo);

                        if (result == MessageBoxResult.No)
                        {
                            this.system.DeleteAggregates();
                        }
                    }
                    else
                    {
                        this.system.DeleteAggregates();
                    }
                    // The rebuild runs in both branches, after any deletion, so a kept aggregate
                    // stays next to the new ones.
                    UpdateSystemAggregate(setting.RootAggregate);
                }
                else
                {
                    // Turning auto-build off deletes aggregates only on Yes and never rebuilds.
                    if (this.system.HasAggregatesDefined())
                    {
                        string info = string.Format("Do you want to remove existing {0}s?",aggrType);
                        MessageBoxResult result = MessageBox.Show(info, "Disable Auto Creation", MessageBoxButton.YesNo);

                        if (result == MessageBoxResult.Yes)
                        {
                            this.system.DeleteAggregates();
                        }
                    }
                }
            }
        }

        private void UpdateSystemAggregate(bool rootAggregate)
        {
            // Nothing is built unless at least one drive has the role "spare".
            if (system.AllDrives.Where(d => d.Role.Equals("spare")).Count() > 0)
            {
                AggregateBuilder builder = new AggregateBuilder(system);
                builder.FillWithAggregates(rootAggregate);
            }
        }

        private void SystemOptionsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Names must match the raised property names exactly, including "MinumumSpares" as
            // spelled.
            if (e.PropertyName == "UseRaidSizeBestPractice" ||
                e.PropertyName == "UseSpareBestPractice" ||
                e.PropertyName == "BestPracticeSpareLevel" ||
                e.PropertyName == "SnapReservedPercent" ||
                    e.PropertyName == "MinumumSpares" ||
                    e.PropertyName == "DriveLimitPerSpare" ||
                    e.PropertyName == "IsSyncMirror" ||
                    e.PropertyName == "SelectedRaidType")
            {
                AutoUpdateAggregate();                
            }
        }

        /// <summary>
        /// Does nothing when auto-build is off.
        /// </summary>
        public void AutoUpdateAggregate()
        {
            AutoAggregateBuildSetting setting = mysetting.GetSystemAutoAggrBuildSetting(system);
            if (setting.AutoAggregateBuild)
            {
                this.system.RemoveNonImportedAggregate();
                UpdateSystemAggregate(setting.RootAggregate);
            }
        }
    }
}

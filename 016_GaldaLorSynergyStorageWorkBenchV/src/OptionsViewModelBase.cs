/*
 * Shared options view model for the selected storage system. It reads and writes RAID,
 * snapshot-reserve and auto-aggregate choices straight into the system's policies and the global
 * workbench settings, so it holds little state of its own. The auto-aggregate setting object is
 * fetched once in the constructor, then changed and saved back through SetAutoAggrBuild on each
 * edit. Switching auto-creation also recalculates the root-aggregate flag and asks the parent view
 * model's aggregate list to refresh whether aggregates can be added.
 */
namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    using System.Collections.Generic;
    using System.Linq;
    using StorageWorkBench.Model;
    using GaldaLor.Synergy.Model.Things;
    using CommonMath.RAID;
    using Core.Interfaces;
    using Core.Aspects;
    using CommonMath.Units;

    [AutoNotifyPropertyChanged]
    public partial class OptionsViewModelBase
    {
        public StorageWorkbenchSettings SWBGlobalSetting { get; private set; }

        public StorageSystem StorageSystem { get; private set; }

        // Hack for the back store
        protected AutoAggregateBuildSetting autoAggrSetting;

        protected readonly StorageViewModel parentViewModel;

        public OptionsViewModelBase(StorageViewModel storageViewModel, StorageWorkbenchSettings settings)
        {
            this.StorageSystem = storageViewModel.SelectedSystem;
            this.parentViewModel = storageViewModel; // hack for setting aggregates

            this.SWBGlobalSetting = settings;
            // The setting is loaded before RootAggregate is overwritten, so any stored root flag
            // is replaced by whether the system has a dedicated root aggregate.
            this.autoAggrSetting = this.SWBGlobalSetting.GetSystemAutoAggrBuildSetting(this.StorageSystem);
            this.autoAggrSetting.RootAggregate = ExtendsStorageSystem.HasDedicatedRootAggr(this.StorageSystem);
        }

        public RaidType SelectedRaidType
        {
            get
            {
                return this.StorageSystem.GetSystemSpecificPolicy<RaidPolicy>().DefaultRaidType;
            }

            set
            {
                this.StorageSystem.GetSystemSpecificPolicy<RaidPolicy>().DefaultRaidType = value;
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("SelectedRaidType");
            }
        }

        public bool AutoCreateAggr
        {
            get
            {
                return this.autoAggrSetting.AutoAggregateBuild;
            }

            set
            {
                this.autoAggrSetting.AutoAggregateBuild = value;

                // Disabling auto-creation always clears the root flag. Enabling it sets the flag
                // only when IsESeries is false and the system is either not embedded or embedded
                // with more than one shelf, so an embedded system with one shelf gets false.
                if (!value)
                {
                    this.autoAggrSetting.RootAggregate = false;
                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("RootAggr");
                }
                else
                {
                    var isEmbedded = ExtendsStorageSystem.IsEmbedded(this.StorageSystem);

                    if (!isEmbedded || (isEmbedded && this.StorageSystem.Shelves.Count > 1))
                    {
                        if (!ExtendsStorageSystem.IsESeries(this.StorageSystem))
                        {
                            this.autoAggrSetting.RootAggregate = true;
                        }
                        else
                        {
                            this.autoAggrSetting.RootAggregate = false;
                        }
                    }
                    else
                    {
                        this.autoAggrSetting.RootAggregate = false;
                    }

                    ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("RootAggr");
                }

                // The setting is saved after the root flag is decided, so both values are stored
                // together, and then the parent's aggregate list re-evaluates whether aggregates
                // can be added.
                this.SWBGlobalSetting.SetAutoAggrBuild(this.StorageSystem, this.autoAggrSetting);
                this.parentViewModel.SelectedAggregates.ResetCanAddAggregate();
            }
        }

        public bool RootAggr
        {
            get
            {
                return this.autoAggrSetting.RootAggregate;
            }

            set
            {
                this.autoAggrSetting.RootAggregate = value;
                // Unlike AutoCreateAggr, this setter saves the setting but does not reset the
                // parent's aggregate list.
                this.SWBGlobalSetting.SetAutoAggrBuild(this.StorageSystem, this.autoAggrSetting);
            }
        }

        /// <summary>
        /// Gets or sets snap reserved percent.
        /// </summary>
        public int SnapReservedPercent
        {
            get
            {
                // The proportion is shown as a whole percent by multiplying by 100 and truncating,
                // so 0.055 reads back as 5. The getter reads the effective policy, while the
                // setter writes the system-specific one.
                return (int)((decimal)this.StorageSystem.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve * 100);
            }

            set
            {
                var policy = this.StorageSystem.GetSystemSpecificPolicy<SnapShotPolicy>();

                // The percent is divided by 100 before it is stored, so 20 becomes a proportion of
                // 0.2.
                policy.ExpectedAggregateSnapReserve = (Proportion)((decimal)value / 100);

                IEnumerable<Aggregate> aggregates =
                    this.StorageSystem.Controllers.SelectMany(c => c.Aggregates);

                // Existing aggregates on every controller get the new reserve only while
                // auto-build is on; otherwise only the policy changes.
                if (this.autoAggrSetting.AutoAggregateBuild)
                {
                    foreach (var aggr in aggregates)
                    {
                        aggr.SnapReserve = policy.ExpectedAggregateSnapReserve;
                    }
                }
                // The notice the woven aspect raises after the setter.
                OnPropertyChanged("SnapReservedPercent");
            }
        }
    }
}

/*
 * Reads storage design data saved in an older format inside the scenario's serialized plugin state
 * and carries it into an existing ScenarioModel. GetResult pulls a byte payload from the plugin
 * state node, loads it as XML into a FilerDataSet, and walks its storage systems and filers. Each
 * filer row is matched to a Controller already in the model by hostname and imported serial
 * number, and only matched filers get PCI cards, options, shares, exports, igroups, vfilers and
 * volume and LUN details. Hosts, SnapMirror, SnapVault and FC switches follow for the whole data
 * set, and then the saved plugin state is overwritten with an empty data root. The fields set in
 * GetResult and GetNodeSerializedData are read by every later step, so GetResult is the entry
 * point and must run first.
 */
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.Plugin.Interfaces;
using BoundPlatformOSCardRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSCardRow;
using CardRow = GaldaLor.Synergy.Data.DM.CardRow;
using SwitchModuleRow = GaldaLor.Synergy.Data.DM.SwitchModuleRow;
using SwitchRow = GaldaLor.Synergy.Data.DM.SwitchRow;
using SysConfigCardRow = GaldaLor.Synergy.Data.DM.SysConfigCardRow;
using SysConfigCardSlotRow = GaldaLor.Synergy.Data.DM.SysConfigCardSlotRow;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath.Units;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Windows;
using SizeConverter = GaldaLor.Synergy.CommonMath.Units.SizeConverter;

namespace GaldaLor.Synergy.Model.Translation.SDS4ToSDS5
{
    /// <summary>
    /// Keeps per-run state in its fields. Each GetResult call overwrites the data manager, factory
    /// and model, and GetNodeSerializedData replaces the plugin and its context, so overlapping
    /// calls on one instance would share and overwrite this state.
    /// </summary>
    public class TranslatesSDS4DataToSDS5
    {
        /// <summary>
        /// Kept from GetResult so that GetNodeSerializedData can build the plugin context for the
        /// model.
        /// </summary>
        private IPluginContextFactory pluginContextFactory;
        /// <summary>
        /// Target of the translation. Most model objects built here take modelAndSaver.Model as
        /// their Model; NFS exports use the controller's Model and ACL entries use the share's
        /// Model.
        /// </summary>
        private ModelAndSaver modelAndSaver;
        /// <summary>
        /// Created in GetNodeSerializedData. Its Id checks the stored root node type when reading,
        /// and DeleteSDS4Data uses it to build the replacement root node, with its Name as the
        /// database source.
        /// </summary>
        private StorageDesignStudio4Plugin plugin;
        /// <summary>
        /// Created in GetNodeSerializedData. Its SerializedPluginState is read at the start of a
        /// run and overwritten by DeleteSDS4Data at the end, so it must be set before
        /// DeleteSDS4Data runs.
        /// </summary>
        private IPluginContext pluginContext;
        /// <summary>
        /// Reference tables (SysConfigCard, SysConfigCardSlot, Switch, SwitchModule) that map the
        /// old card, switch and module names to current rows during the card and switch steps.
        /// </summary>
        private DM dataManager;

        /// <summary>
        /// Runs the whole translation into modelAndSaver.Model and always returns null, so callers
        /// see the result only in the model they passed. With no node, a null payload or an empty
        /// payload, nothing is translated and the stored plugin state is left as it was, because
        /// DeleteSDS4Data runs only at the end of TranslateSDS4DataToSM.
        /// </summary>
        public ScenarioModel GetResult(IPluginContextFactory pluginContextFactory, ModelAndSaver modelAndSaver)
        {
            // Must be set before translation starts, since the PCI card, slot, switch and module
            // lookups all read it.
            dataManager = LazyDataManagerLoader.DataManager;
            this.pluginContextFactory = pluginContextFactory;
            this.modelAndSaver = modelAndSaver;
            // Besides returning the node, this call creates the plugin and pluginContext fields
            // that DeleteSDS4Data later needs.
            com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNode myPortfolioNode = GetNodeSerializedData();
            if (myPortfolioNode != null && myPortfolioNode.ByteData != null && myPortfolioNode.ByteData.Length > 0)
            {
                MemoryStream memoryStream = new MemoryStream(myPortfolioNode.ByteData);
                // The bytes are read as XML by the data set loader; a constraint failure shows its
                // row errors but does not stop the translation.
                FilerDataSet filerDataSet = GetSDS4FilerDataSetFromMemoryStream(memoryStream);
                TranslateSDS4DataToSM(filerDataSet, modelAndSaver.Model);
            }
            return null;
        }

        /// <summary>
        /// Walks each storage system row and its filer rows, applying the per-filer steps to every
        /// controller found in the model. The model-wide tables (hosts, SnapMirror, SnapVault, FC
        /// switches) are handled once, after all storage systems. The stored old-format state is
        /// cleared last, only after every table has been read.
        /// </summary>
        private void TranslateSDS4DataToSM(FilerDataSet filerDataSet, ScenarioModel scenarioModel)
        {
            foreach (FilerDataSet.StorageSystemRow storageSystemRow in filerDataSet.StorageSystem)
            {
                // Taken from the first matched controller of this storage system row; stacks are
                // built only if at least one of its filers matched.
                StorageSystem storageSystem = null;
                foreach (FilerDataSet.FilerRow filerRow in storageSystemRow.GetFilerRows())
                {
                    // A filer with no controller of the same name and imported serial number in
                    // the model is skipped completely, including its cards, options and volumes.
                    Controller controller = GetControllerIfAlreadyExist(filerRow.Hostname, filerRow.SerialNumber, scenarioModel);
                    if (controller != null)
                    {
                        if (storageSystem == null)
                            storageSystem = controller.StorageSystem;
                        // Card candidates depend on the bound platform of the controller's storage
                        // system. The list is computed once per filer and shared by all PCI card
                        // lookups for that filer.
                        ObservableCollection<BoundPlatformOSCardRow> supportedPCICards = new DetermineSupportedPCICards(controller.StorageSystem.BoundPlatformIfKnown).GetAllSupportedPCICards();

                        TranslatePCICards(supportedPCICards, filerRow, controller);
                        TranslateFilerOptions(filerRow, controller);
                        TranslateFilerCIFSShare(filerRow, controller);
                        TranslateFilerNFSExport(filerRow, controller);
                        TranslateFilerIGroup(filerRow,controller);
                        TranslateFilerMultiStore(filerRow,controller);
                        UpdateAggregateAndVolumeInformation(filerRow, controller);
                    }
                }
                if (storageSystem != null)
                {
                    // Receives the whole data set because a shelf stack names its filers by ID,
                    // and GetMappedPort has to look those filer rows up by ID.
                    TranslateStackDetails(filerDataSet, storageSystemRow.GetShelfStackRows(), storageSystem);
                }
            }
            // These tables are model-wide rather than per storage system, so each runs once after
            // all storage systems are done.
            TranslateHost(filerDataSet.Host);
            TranslateSnapMirror(filerDataSet.SnapMirror);
            TranslateSnapVault(filerDataSet.SnapVault);
            TranslateFCSwitches(filerDataSet);
            // Overwrites the stored old-format state; placed last so that no table is read after
            // it.
            DeleteSDS4Data();
        }

        /// <summary>
        /// Visits each flexible volume under each aggregate of the filer; rows with no matching
        /// volume in the model are ignored by UpdateVolumeInformation.
        /// </summary>
        private void UpdateAggregateAndVolumeInformation(FilerDataSet.FilerRow filer, Controller controller)
        {
            foreach (FilerDataSet.AggregateRow aggregateRow in filer.GetAggregateRows())
            {
                foreach (FilerDataSet.FlexVolRow volumeRow in aggregateRow.GetFlexVolRows())
                {
                    UpdateVolumeInformation(controller, aggregateRow, volumeRow);
                }
            }
        }

        private void UpdateVolumeInformation(Controller controller, FilerDataSet.AggregateRow filerAggregate, FilerDataSet.FlexVolRow filerVolume)
        {
            // A volume matches only when both its own name and its aggregate's name match, so two
            // volumes with the same name on different aggregates stay apart; a volume without an
            // aggregate never matches.
            Volume volume = controller.Volumes.Where(v => v.Name.Equals(filerVolume.Name) && v.Aggregate != null && v.Aggregate.Name.Equals(filerAggregate.Name)).FirstOrDefault();
            if (volume != null)
            {
                // The old data stores a size with a unit; it is converted to bytes for the
                // provisioned size.
                volume.ProvisionedSize_Bytes = SizeConverter.ConvertSizeToByte((decimal)filerVolume.Size, filerVolume.Unit);
                // Reserves are stored as fractions and become whole percents: 0.2 gives 20.
                // Convert.ToInt32 rounds half to even, so 0.125 gives 12.5 and then 12. A null
                // column gives 0.
                volume.SnapReserve_Pct = filerVolume.IsSnapReserveNull() ? 0 : Convert.ToInt32(filerVolume.SnapReserve * 100);
                volume.FractionalReserve_Pct = filerVolume.IsFractionalReserveNull() ? 0 : Convert.ToInt32(filerVolume.FractionalReserve * 100);

                // Snapshot counts are written only when present, so an existing value in the model
                // survives a null column. The old nightly count is stored under the key daily.
                if (!filerVolume.IsWeeklySnapshotsNull())
                {
                    AddOrUpdateVolumeSettings(volume.SnapshotScheduleSettings, "weekly", filerVolume.WeeklySnapshots.ToString());
                }

                if (!filerVolume.IsNightlySnapshotsNull())
                {
                    AddOrUpdateVolumeSettings(volume.SnapshotScheduleSettings, "daily", filerVolume.NightlySnapshots.ToString());
                }

                if (!filerVolume.IsHourlySnapshotsNull())
                {
                    AddOrUpdateVolumeSettings(volume.SnapshotScheduleSettings, "hourly", filerVolume.HourlySnapshots.ToString());
                }

                // The hourly schedule replaces SnapSched only when present; otherwise the model's
                // value is kept.
                if (!filerVolume.IsHourlyScheduleNull())
                {
                    volume.SnapSched = filerVolume.HourlySchedule;
                }

                // Auto-grow and auto-delete settings are written into the volume's option
                // dictionaries through the upsert helper.
                UpdateVolumeAutoGrowSettings(filerVolume, volume);
                UpdateVolumeSnapshotAutoDeleteSetting(filerVolume, volume);

                // LUNs are updated last, once the volume's own settings are in place.
                UpdateLUNInformation(volume, filerVolume.GetLUNRows());
            }
        }

        /// <summary>
        /// The state key is always written, as on or off. The other auto-delete keys are written
        /// only when their column is not null, so existing values in the model remain otherwise.
        /// </summary>
        private void UpdateVolumeSnapshotAutoDeleteSetting(FilerDataSet.FlexVolRow filerVolume, Volume volume)
        {
            AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "state", filerVolume.SnapshotAutoDelete ? "on" : "off");

            if (!filerVolume.IsCommitmentNull())
            {
                AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "commitment", filerVolume.Commitment);
            }

            if (!filerVolume.IsTriggerNull())
            {
                AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "trigger", filerVolume.Trigger);
            }

            if (!filerVolume.IsDeleteOrderNull())
            {
                AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "delete_order", filerVolume.DeleteOrder);
            }

            if (!filerVolume.IsDeferDeleteNull())
            {
                AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "defer_delete", filerVolume.DeferDelete);
            }

            if (!filerVolume.IsDestroyListNull())
            {
                AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "destroy_list", filerVolume.DestroyList);
            }

            if (!filerVolume.IsTargetFreeSpaceNull())
            {
                // The numeric target free space is stored as its string form, as all values in
                // these dictionaries are strings.
                AddOrUpdateVolumeSettings(volume.SnapshotAutoDeleteSettings, "target_free_space", filerVolume.TargetFreeSpace.ToString());
            }
        }

        /// <summary>
        /// Writes on or off for auto-grow, and each size limit as value and unit joined by a space;
        /// an increment of 20 with unit GB is stored as "20 GB".
        /// </summary>
        private void UpdateVolumeAutoGrowSettings(FilerDataSet.FlexVolRow filerVolume, Volume volume)
        {
            AddOrUpdateVolumeSettings(volume.AutoGrowSettings, "state", filerVolume.VolumeAutoGrow ? "on" : "off");

            if (!filerVolume.IsVolumeAutoGrowIncrementNull())
            {
                AddOrUpdateVolumeSettings(volume.AutoGrowSettings, "increment-size", filerVolume.VolumeAutoGrowIncrement + " " + filerVolume.VolumeAutoGrowIncrementUnit);
            }

            if (!filerVolume.IsVolumeAutoGrowMaxNull())
            {
                AddOrUpdateVolumeSettings(volume.AutoGrowSettings, "maximum-size", filerVolume.VolumeAutoGrowMax + " " + filerVolume.VolumeAutoGrowMaxUnit);
            }

            if (!filerVolume.IsTryFirstNull())
            {
                // try_first goes into the volume's general Options, not into AutoGrowSettings.
                AddOrUpdateVolumeSettings(volume.Options, "try_first", filerVolume.TryFirst);
            }
        }

        /// <summary>
        /// Updates only LUNs already on the volume whose ShortPath equals the row's expFullPath;
        /// rows with no such LUN are skipped and no LUN is created.
        /// </summary>
        private void UpdateLUNInformation(Volume volume, FilerDataSet.LUNRow[] lunRows)
        {
            foreach (FilerDataSet.LUNRow lunRow in lunRows)
            {
                Lun lun = volume.Luns.Where(l => l.ShortPath.Equals(lunRow.expFullPath)).FirstOrDefault();
                if (lun != null)
                {
                    // Size and unit are converted to bytes the same way as the volume size.
                    lun.Size_Bytes = SizeConverter.ConvertSizeToByte((decimal)lunRow.Size, lunRow.Unit);
                    lun.SpaceReservationIsEnabled = (lunRow.IsReservedNull() ? 0 : 1) == 1;
                    if (!lunRow.IsPresetValueNull())
                    {
                        // Known preset names set the mapping style; any other value leaves
                        // MappingStyle unchanged.
                        switch (lunRow.PresetValue)
                        {
                            case "iGroup":
                                {
                                    lun.MappingStyle = Lun.LunMappingStyle.IGROUP_MAPPED_LUN;
                                    break;
                                }

                            case "SDW":
                                {
                                    lun.MappingStyle = Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS;
                                    break;
                                }

                            case "SDW_Cluster":
                                {
                                    lun.MappingStyle = Lun.LunMappingStyle.SNAPDRIVE_FOR_WINDOWS_MSCS;
                                    break;
                                }

                            case "SDU":
                                {
                                    lun.MappingStyle = Lun.LunMappingStyle.SNAPDRIVE_FOR_UNIX;
                                    break;
                                }
                        }
                    }
                    // Values of -1 or less are treated as unset and become 0; for example -1 gives
                    // 0 and 5 stays 5.
                    lun.BackupsToRetain = lunRow.BackupsToRetain <= -1 ? 0 : lunRow.BackupsToRetain;
                    lun.ChangeRatePerBackup = lunRow.ChangeRatePerBackup <= -1 ? 0 : lunRow.ChangeRatePerBackup;
                    // SnapForChanges above -1 is converted to an int by rounding; -1 or below
                    // gives 0.
                    lun.SpacePlanningPctOfLunSize = lunRow.SnapForChanges > -1 ? Convert.ToInt32(lunRow.SnapForChanges) : 0;
                    // Null text columns become empty strings and a null ID becomes 0.
                    lun.OSType = lunRow.IsTypeNull() ? string.Empty : lunRow.Type;
                    lun.ID = lunRow.IsIDNull() ? 0 : lunRow.ID;
                    lun.Comment = lunRow.IsCommentNull() ? string.Empty : lunRow.Comment;
                    lun.MountPoint = lunRow.IsMountPointNull() ? string.Empty : lunRow.MountPoint;
                }
            }
        }

        /// <summary>
        /// Upsert on an option dictionary: an existing key is overwritten and a new key is added,
        /// so Add is never called for a key already present.
        /// </summary>
        private void AddOrUpdateVolumeSettings(OptionDictionary optionDictionary, string optionKey, string optionValue)
        {
            if (optionDictionary.ContainsKey(optionKey))
            {
                optionDictionary[optionKey] = optionValue;
            }
            else
            {
                optionDictionary.Add(optionKey, optionValue);
            }
        }

        /// <summary>
        /// Maps each old PCI card to a current card in the same slot. The old CardDescription is
        /// looked up in SysConfigCard.SDS_CardType: no match skips the card, one match inserts that
        /// row's part number mask directly, and several matches collect all their masks and narrow
        /// them by slot and platform.
        /// </summary>
        private void TranslatePCICards(ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, FilerDataSet.FilerRow filer, Controller controller)
        {
            foreach (FilerDataSet.PCICardsRow pciCardRow in filer.GetPCICardsRows())
            {
                // A card row without a model is skipped, and later cards are still carried over.
                if (pciCardRow.IsCardModelNull()) { continue; }

                // Deferred query; each Count() and Single() below runs it again over the
                // SysConfigCard table.
                IEnumerable<SysConfigCardRow> sysConfigCardRow = dataManager.SysConfigCard.Where(c => c.SDS_CardType.Equals(pciCardRow.CardDescription));
                if (sysConfigCardRow.Count() != 0)
                {
                    if (sysConfigCardRow.Count() == 1)
                    {
                        InsertCardRowIfPartNumberMaskIsNotNull(controller, pciCardRow.Slot, sysConfigCardRow.Single().PartNumberMask);
                        continue;
                    }

                    List<string> matchingPCIPartNumberMask = new List<string>();
                    foreach (SysConfigCardRow card in sysConfigCardRow)
                    {
                        matchingPCIPartNumberMask.Add(card.PartNumberMask);
                    }

                    LookForPCICardBasedOnModelAndSlot(pciCardRow, controller, supportedPCICards, matchingPCIPartNumberMask);
                }
            }
        }

        /// <summary>
        /// Keeps slot table rows whose comma-separated OrderedSlotPreferences contain this slot,
        /// whose platform model and OS equal the controller's bound platform, and whose mask is
        /// among the candidates. Zero rows fall back to rules based on the description text, one
        /// row is inserted, and several go to the priority choice.
        /// </summary>
        private void LookForPCICardBasedOnModelAndSlot(FilerDataSet.PCICardsRow pciCardRow, Controller controller, ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask)
        {
            IEnumerable<SysConfigCardSlotRow> sysConfigCardSlotRow = dataManager.SysConfigCardSlot.Where(s => 
            {
                // Entries are compared whole, so "1,2,10" splits into 1, 2 and 10, and slot 1 does
                // not match on the 10.
                string[] splitSlotPriorities = s.OrderedSlotPreferences.Split(new Char[] { ',' });
                if (splitSlotPriorities.Contains(pciCardRow.Slot.ToString()))
                {
                    if(s.PlatformModelId.Equals(controller.StorageSystem.BoundPlatformIfKnown.PlatformModelId))
                    {
                        if (s.OSId.Equals(controller.StorageSystem.BoundPlatformIfKnown.OSId))
                        {
                            return matchingPCIPartNumberMask.Contains(s.PartNumberMask);
                        }
                    }
                }
                return false;
            });

            // Count re-runs the filter above, and Single below runs it once more.
            if (sysConfigCardSlotRow.Count() == 0)
            {
                AddPCICardsBasedOnCardDesc(pciCardRow, controller, supportedPCICards, matchingPCIPartNumberMask);
                return;
            }

            if (sysConfigCardSlotRow.Count() == 1)
            {
                InsertCardRowIfPartNumberMaskIsNotNull(controller, pciCardRow.Slot, sysConfigCardSlotRow.Single().PartNumberMask);
                return;
            }
            /// Multiple cards were selected for a given slot.
            /// Go through the matchingPCIPartNumberMask and get the card from supported cards with default priority. Add that
            ChooseAndAddPCICardBasedOnPriority(pciCardRow, controller, supportedPCICards, matchingPCIPartNumberMask);
        }

        /// <summary>
        /// For each candidate mask, takes the first supported card whose part number starts with
        /// that mask, then inserts the one with the lowest CardPriority value. Masks A and B
        /// matching cards with priorities 3 and 1 pick the card with priority 1; with equal
        /// priorities the earlier mask wins, because OrderBy keeps input order. If no mask matches
        /// any supported card, nothing is added.
        /// </summary>
        private void ChooseAndAddPCICardBasedOnPriority(FilerDataSet.PCICardsRow pciCardRow, Controller controller, ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask)
        {
            List<BoundPlatformOSCardRow> boundPlatformOSCardRowList = new List<BoundPlatformOSCardRow>();
            foreach (string partNumberMask in matchingPCIPartNumberMask)
            {
                BoundPlatformOSCardRow boundPlatformOSCard = supportedPCICards.Where(c => c.CardRow.PartNumber.StartsWith(partNumberMask)).FirstOrDefault();
                if (boundPlatformOSCard != null)
                {
                    boundPlatformOSCardRowList.Add(boundPlatformOSCard);
                }
            }

            if (boundPlatformOSCardRowList.Count() > 0)
            {
                BoundPlatformOSCardRow card = boundPlatformOSCardRowList.OrderBy(c => c.CardPriority).First();
                CardBuilder.CreateNewCardWithPorts(controller, card.CardRow, pciCardRow.Slot);
            }
        }

        /// <summary>
        /// Fallback by description text, checked in the order NVRAM, FCVI, Performance Accelerator
        /// Module; a description containing none of them adds no card.
        /// </summary>
        private void AddPCICardsBasedOnCardDesc(FilerDataSet.PCICardsRow pciCardRow, Controller controller, ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask)
        {
            if (pciCardRow.CardDescription.Contains("NVRAM"))
            {
                AddNVRAMCard(supportedPCICards, matchingPCIPartNumberMask, controller, pciCardRow.Slot);
            }
            else if (pciCardRow.CardDescription.Contains("FCVI"))
            {
                AddFCVICardForFMCIfMissingForFMCSystem(supportedPCICards, matchingPCIPartNumberMask, controller, pciCardRow.Slot);
            }
            else if(pciCardRow.CardDescription.Contains("Performance Accelerator Module"))
            {
                AddPerformanceAcceleratorModuleCard(supportedPCICards, matchingPCIPartNumberMask, controller, pciCardRow.Slot);
            }
        }

        /// <summary>
        /// Here a part number must equal a candidate mask exactly rather than start with it, and
        /// among matching cards the highest CardPriority value wins.
        /// </summary>
        private void AddPerformanceAcceleratorModuleCard(ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask, Controller controller, int slot)
        {
            BoundPlatformOSCardRow card = supportedPCICards.Where(c => c.CardCategoryRow.CardCategory.Equals("Performance Accelerator Module") && matchingPCIPartNumberMask.Contains(c.CardRow.PartNumber)).OrderByDescending(c => c.CardPriority).FirstOrDefault();
            if (card != null)
            {
                CardBuilder.CreateNewCardWithPorts(controller, card.CardRow, slot);
            }
        }

        private void AddNVRAMCard(ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask, Controller controller, int slot)
        {
            // Picks the first supported card whose description mentions NVRAM and whose part
            // number equals a mask; the order of supportedPCICards decides among several.
            BoundPlatformOSCardRow card = supportedPCICards.Where(c => c.CardRow.PartDescription.Contains("NVRAM") && matchingPCIPartNumberMask.Contains(c.CardRow.PartNumber)).FirstOrDefault();
            if (card != null)
            {
                CardBuilder.CreateNewCardWithPorts(controller, card.CardRow, slot);
            }
        }

        /// <summary>
        /// FC/VI cards are carried over only for fabric MetroCluster systems; on any other system
        /// the card is dropped.
        /// </summary>
        private void AddFCVICardForFMCIfMissingForFMCSystem(ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask, Controller controller, int slot)
        {
            StorageSystem storageSystem = controller.StorageSystem;
            if (!storageSystem.IsFabricMetroCluster)
            {
                return;
            }

            BoundPlatformOSCardRow card = GetCompatibleFCVICard(supportedPCICards, matchingPCIPartNumberMask);
            if (card != null)
            {
                CardBuilder.CreateNewCardWithPorts(controller, card.CardRow, slot);
            }
        }

        private BoundPlatformOSCardRow GetCompatibleFCVICard(ObservableCollection<BoundPlatformOSCardRow> supportedPCICards, List<string> matchingPCIPartNumberMask)
        {
            // Prefers an FC/VI card described as MetroCluster whose part number is a candidate
            // mask. Otherwise it falls back to the first supported FC/VI card, even one whose part
            // number is not among the masks, and returns null only when no FC/VI card is
            // supported.
            var validFCVICards = supportedPCICards.Where(card => card.CardRow.PartDescription.Contains("FC/VI"));
            var validFMCFCVICards = validFCVICards.Where(card => card.CardRow.PartDescription.Contains("MetroCluster") && matchingPCIPartNumberMask.Contains(card.CardRow.PartNumber));
            return validFMCFCVICards.Any() ? validFMCFCVICards.First() : validFCVICards.FirstOrDefault();
        }

        /// <summary>
        /// Tries an exact lookup by mask first, then a card whose part number starts with the mask.
        /// </summary>
        private CardRow GetMatchingDMCardRow(string partNumberMask)
        {
            CardRow cardMatch = CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(partNumberMask);
            if (cardMatch == null)
            {
                cardMatch = CardCompatibilityIndex.DefaultInstance.GetCardStartsWithPartNumberMask(partNumberMask);
            }
            return cardMatch;
        }

        /// <summary>
        /// A null or empty mask adds nothing.
        /// </summary>
        private void InsertCardRowIfPartNumberMaskIsNotNull(Controller controller, int slot, string partNumberMask)
        {
            if (!string.IsNullOrEmpty(partNumberMask))
            {
                CardRow card = GetMatchingDMCardRow(partNumberMask);
                CardBuilder.CreateNewCardWithPorts(controller, card, slot);
            }
        }

        /// <summary>
        /// Builds one Stack per old shelf stack with its four channel ports, named stack plus its
        /// number (stack 3 becomes "stack3"), and then attaches shelves of matching models that
        /// have no stack yet.
        /// </summary>
        private void TranslateStackDetails(FilerDataSet filerDataSet, FilerDataSet.ShelfStackRow[] shelfStackRows, StorageSystem storageSystem)
        {
            foreach (FilerDataSet.ShelfStackRow shelfStackRow in shelfStackRows)
            {
                // Each port is resolved from a filer ID and a port ID; negative IDs mean no
                // connection and give a null channel.
                PhysicalBlockPort ChannelAIn = GetMappedPort(filerDataSet, storageSystem, shelfStackRow.InAFilerID, shelfStackRow.InAFilerPortID);
                PhysicalBlockPort ChannelBIn = GetMappedPort(filerDataSet, storageSystem, shelfStackRow.InBFilerID, shelfStackRow.InBFilerPortID);
                PhysicalBlockPort ChannelAOut = GetMappedPort(filerDataSet, storageSystem, shelfStackRow.InBFilerID, shelfStackRow.OutAFilerPortID);
                PhysicalBlockPort ChannelBOut = GetMappedPort(filerDataSet, storageSystem, shelfStackRow.InAFilerID, shelfStackRow.OutBFilerPortID);

                Stack stack = new Stack()
                {
                    Model = modelAndSaver.Model,
                    StorageSystem = storageSystem,
                    Name = "stack" + shelfStackRow.StackNumber.ToString(),
                    ChannelAIn = ChannelAIn,
                    ChannelAOut = ChannelAOut,
                    ChannelBIn = ChannelBIn,
                    ChannelBOut = ChannelBOut
                };
                // Shelves are attached after the stack is built, because each shelf is pointed at
                // this stack object.
                AddShelvesToStack(shelfStackRow.GetDiskShelfRows(), stack);
            }
        }

        /// <summary>
        /// Each shelf row claims the first shelf of the storage system with the same model name and
        /// no stack yet. Setting Stack marks it taken, so two rows of the same model claim two
        /// different shelves, and the stack's Type follows the last shelf claimed. A row with no
        /// free shelf of its model is skipped.
        /// </summary>
        private void AddShelvesToStack(FilerDataSet.DiskShelfRow[] diskShelfRows, Stack stack)
        {
            foreach (FilerDataSet.DiskShelfRow shelfRow in diskShelfRows)
            {
                Shelf shelf = stack.StorageSystem.Shelves.Where(s => s.ShelfModelIfKnown != null && s.ShelfModelIfKnown.ShelfName.Equals(shelfRow.ShelfModel) && s.Stack == null).FirstOrDefault();
                if (shelf != null)
                {
                    shelf.Stack = stack;
                    stack.Type = ExtendsShelfRow.GetConnectionType(shelf.ShelfModelIfKnown);
                }
            }
        }

        /// <summary>
        /// Returns null for negative IDs. Otherwise the filer ID must occur exactly once in the
        /// data set, a controller with that hostname exactly once in the storage system, and the
        /// port ID once on that filer, since Single throws on zero or several matches. The final
        /// match by port name may give null, and a port that is not a PhysicalBlockPort also gives
        /// null through the as cast.
        /// </summary>
        private PhysicalBlockPort GetMappedPort(FilerDataSet filerDataSet, StorageSystem storageSystem, int filerId, int portId)
        {
            if(portId < 0 || filerId < 0)
            {
                return null;
            }
            FilerDataSet.FilerRow filer = filerDataSet.Filer.Where(f => f.FilerID.Equals(filerId)).Single();
            Controller controller = storageSystem.Controllers.Where(c => c.Name.Equals(filer.Hostname)).Single();

            FilerDataSet.FilerPortRow filerPort = filer.GetFilerPortRows().Where(p => p.PortID.Equals(portId)).Single();

            return controller.Ports.Where(p => p.Name.Equals(filerPort.PortName)).FirstOrDefault() as PhysicalBlockPort;
        }

        /// <summary>
        /// Creates a fibre channel switch for each old switch row. A switch whose model matches
        /// SDS_ModelName in the Switch table gets that row's FC and Ethernet port counts; otherwise
        /// it gets one FC port per FCSwitchPort row. Modules in slots other than 0 become cards
        /// when their name is known.
        /// </summary>
        private void TranslateFCSwitches(FilerDataSet filerDataSet)
        {
            foreach (FilerDataSet.FCSwitchRow switchRow in filerDataSet.FCSwitch.Rows)
            {
                // SDS_ModelName is checked for null before comparing, and the first matching
                // template row is used.
                SwitchRow switchTemplateRow = switchRow.IsModelNull() ? null : dataManager.Switch.Where(s=> !s.IsSDS_ModelNameNull() && s.SDS_ModelName.Equals(switchRow.Model)).FirstOrDefault();
                GaldaLor.Synergy.Model.Things.Switch fcSwitch = new GaldaLor.Synergy.Model.Things.Switch()
                {
                    Model = modelAndSaver.Model,
                    Name = switchRow.IsNameNull() ? string.Empty : switchRow.Name,
                    Manufacturer = switchRow.IsManufacturerNull() ? string.Empty : switchRow.Manufacturer,
                    SwitchModel = switchRow.IsModelNull() ? null : switchTemplateRow,
                    Type = GaldaLor.Synergy.Model.Things.Switch.SwitchType.FIBER_CHANNEL
                };
                
                // Embedded ports are added before the modules, so the slot 0 card exists before
                // any module card is placed.
                if (switchTemplateRow != null)
                {
                    AddEmbeddedPorts(fcSwitch, switchTemplateRow.FCPortCount, PortType.FibreChannel);
                    AddEmbeddedPorts(fcSwitch, switchTemplateRow.EthPortCount, PortType.Ethernet);
                }
                else
                {
                    //When no SwitchTemplate row exists, it is a user created switch. In this case, add the ports that are defined in FCSwitchPort table.
                    AddEmbeddedPorts(fcSwitch, switchRow.GetFCSwitchPortRows().Count(), PortType.FibreChannel);
                }

                foreach (FilerDataSet.FCSwitchModuleRow switchModuleRow in switchRow.GetFCSwitchModuleRows())
                {
                    // int.Parse throws when Slot is not an integer. Slot 0 is skipped because it
                    // holds the embedded ports built above.
                    int slot = int.Parse(switchModuleRow.Slot);
                    if (slot == 0 || switchModuleRow.IsNameNull())
                        continue;

                    SwitchModuleRow cardRow = dataManager.SwitchModule.Where(s => !s.IsSDS_ModelNameNull() && s.SDS_ModelName.Equals(switchModuleRow.Name)).FirstOrDefault();
                    // An unknown module name is skipped, and the remaining modules and later
                    // switches are still translated.
                    if (cardRow == null)
                        continue;

                    // The card is built with the switch as its Controller and is not otherwise
                    // used in this method.
                    Card card = new Card()
                    {
                        Model = modelAndSaver.Model,
                        Controller = fcSwitch,
                        Slot = slot,
                        Description = cardRow.SDS_ModelName
                    };
                }
            }
        }
        
        /// <summary>
        /// All embedded ports live on a single card in slot 0, which is found on the controller or
        /// created there. Port identifiers are the indexes "0" to portCount minus one, so a count
        /// of 3 gives "0", "1" and "2"; a count of 0 or less adds no ports.
        /// </summary>
        public void AddEmbeddedPorts(IHaveCards controller, int portCount, PortType portType)
        {
            // Looks through the existing cards so that a second call on the same controller reuses
            // the slot 0 card instead of creating another.
            Card embeddedPorts = controller.Cards.Where(c => c.Slot == 0).FirstOrDefault();
            if (embeddedPorts == null)
            {
                embeddedPorts = new Card() 
                    { 
                        Controller = controller, 
                        Slot = 0, 
                        Description = "Embedded Ports" 
                    };
            }

            for (int portIndex = 0; portIndex < portCount; portIndex++)
            {
                AddPortsToCard(embeddedPorts, portIndex.ToString(), portType);
            }
        }

        /// <summary>
        /// Does nothing when the card already has a port with this identifier. FibreChannel makes a
        /// block port; any other type makes a network port of type Ethernet.
        /// </summary>
        public void AddPortsToCard(Card card, string port, PortType portType)
        {
            if (card.Ports.Where(p => p.PortIdentifier.Equals(port)).Count() > 0)
                return;

            if (portType == PortType.FibreChannel)
            {
                PhysicalBlockPort switchPorts = new PhysicalBlockPort()
                {
                    Card = card,
                    Type = PortType.FibreChannel,
                    PortIdentifier = port
                };
            }
            else
            {
                PhysicalNetworkPort switchPorts = new PhysicalNetworkPort()
                {
                    Card = card,
                    Type = PortType.Ethernet,
                    PortIdentifier = port
                };
            }
        }
        
        /// <summary>
        /// For each old vfiler row, finds or creates its IP space and virtual filer on the
        /// controller by name. An IP space whose name starts with default is never created, and
        /// vfiler0 is never created; ones already present are left unchanged.
        /// </summary>
        private void TranslateFilerMultiStore(FilerDataSet.FilerRow filer, Controller controller)
        {
            FilerDataSet.MultiStoreRow[] multiStoreRows = filer.GetMultiStoreRows();

            foreach (FilerDataSet.MultiStoreRow row in multiStoreRows)
            {
                // A null IP space name is looked up as the empty string.
                IPSpace iPSpace = controller.IPSpaces.Where(i => i.Name.Equals(row.IPSpaceRow.IsNameNull() ? string.Empty : row.IPSpaceRow.Name)).FirstOrDefault();
                VirtualFiler virtualFiler = controller.VirtualFilers.Where(v => v.Name.Equals(row.Name)).FirstOrDefault();

                /// When ipspace is null and it is not a default ipspace, create one
                if (iPSpace == null && (row.IPSpaceRow.IsNameNull() || !row.IPSpaceRow.Name.StartsWith("default")))
                {
                    iPSpace = new IPSpace()
                    {
                        Model = modelAndSaver.Model,
                        Name = row.IPSpaceRow.IsNameNull() ? string.Empty : row.IPSpaceRow.Name,
                        Controller = controller
                    };
                }

                /// When virtual filer is null and it is not a vfiler0, create one
                if (virtualFiler == null && !row.Name.Equals("vfiler0"))
                {
                    // When the IP space is a default one not found on the controller, iPSpace is
                    // still null here and the new virtual filer gets no IP space. Each protocol
                    // flag is false when its column is null.
                    virtualFiler = new VirtualFiler()
                    {
                        Model = modelAndSaver.Model,
                        Controller = controller,
                        Name = row.IsNameNull() ? string.Empty : row.Name,
                        IPAddress = row.IsIPAddressNull() ? string.Empty : row.IPAddress,
                        IPSpace = iPSpace,
                        AllowCifsProtocol = row.IsprotoCIFSNull() ? false : row.protoCIFS,
                        AllowFtpProtocol = row.IsprotoFTPNull() ? false : row.protoFTP,
                        AllowHttpProtocol = row.IsprotoHTTPNull() ? false : row.protoHTTP,
                        AllowIscsiProtocol = row.IsprotoiSCSINull() ? false : row.protoiSCSI,
                        AllowNfsProtocol = row.IsprotoNFSNull() ? false : row.protoNFS,
                        AllowRshProtocol = row.IsprotoRSHNull() ? false : row.protoRSH
                    };
                }
            }
        }

        /// <summary>
        /// Links SnapVault relationships between controllers found in the model by hostname. The
        /// most specific pair wins: qtree to qtree, then volume to qtree, then volume to volume; a
        /// row that fits none of these is skipped. A null ChangeRate becomes 0.
        /// </summary>
        private void TranslateSnapVault(FilerDataSet.SnapVaultDataTable snapVaultDataTable)
        {
            foreach (FilerDataSet.SnapVaultRow snapVaultRow in snapVaultDataTable.Rows)
            {
                // Each related row may be missing; a missing row yields an empty name, and empty
                // volume or qtree names skip their lookups below.
                string srcFilerName = snapVaultRow.FilerRowByFK_Filer_SnapVault != null ? snapVaultRow.FilerRowByFK_Filer_SnapVault.Hostname : string.Empty;
                string destFilerName = snapVaultRow.FilerRowByFK_Filer_SnapVault1 != null ? snapVaultRow.FilerRowByFK_Filer_SnapVault1.Hostname : string.Empty;
                string srcFilerVolumeName = snapVaultRow.FlexVolRowByFK_FlexVol_SnapVault != null ? snapVaultRow.FlexVolRowByFK_FlexVol_SnapVault.Name : string.Empty;
                string destFilerVolumeName = snapVaultRow.FlexVolRowByFK_FlexVol_SnapVault1 != null ? snapVaultRow.FlexVolRowByFK_FlexVol_SnapVault1.Name : string.Empty;
                string srcFilerQTreeName = snapVaultRow.QtreeRow != null ? snapVaultRow.QtreeRow.Name : string.Empty;
                // The destination qtree is stored as a plain name, not as a related row.
                string destFilerQTreeName = snapVaultRow.DestQtree;

                // A controller that is not found, or whose name more than one controller carries,
                // comes back as null, and the checks below then skip the link.
                List<Controller> srcFilers = modelAndSaver.Model.OfType<Controller>().Where(c => c.Name.Equals(srcFilerName)).ToList();
                List<Controller> destFilers = modelAndSaver.Model.OfType<Controller>().Where(c => c.Name.Equals(destFilerName)).ToList();
                Controller srcFiler = srcFilers.Count == 1 ? srcFilers[0] : null;
                Controller destFiler = destFilers.Count == 1 ? destFilers[0] : null;

                Volume srcFilerVolume = null;
                Volume destFilerVolume = null;
                Qtree srcFilerQTree = null;
                Qtree destFilerQTree = null;

                if (srcFiler != null && !string.IsNullOrEmpty(srcFilerVolumeName))
                {
                    // Single throws when the volume name is absent or repeated on the controller,
                    // while the destination qtree below uses FirstOrDefault and may stay null.
                    srcFilerVolume = srcFiler.Volumes.Where(v => v.Name.Equals(srcFilerVolumeName)).Single();
                }

                if (destFiler != null && !string.IsNullOrEmpty(destFilerVolumeName))
                {
                    destFilerVolume = destFiler.Volumes.Where(v => v.Name.Equals(destFilerVolumeName)).Single();
                }

                if (srcFilerVolume != null && !string.IsNullOrEmpty(srcFilerQTreeName))
                {
                    srcFilerQTree = srcFilerVolume.Qtrees.Where(q => q.Name.Equals(srcFilerQTreeName)).Single();
                }

                if (destFilerVolume != null && !string.IsNullOrEmpty(destFilerQTreeName))
                {
                    destFilerQTree = destFilerVolume.Qtrees.Where(q => q.Name.Equals(destFilerQTreeName)).FirstOrDefault();
                }

                SnapVault snapvault = null;
                if (srcFilerQTree != null && destFilerQTree != null)
                {
                    snapvault = new GaldaLor.Synergy.Model.Things.SnapVault()
                    {
                        Model = modelAndSaver.Model,
                        Source = srcFilerQTree,
                        Destination = destFilerQTree
                    };
                }
                else if (srcFilerVolume != null && srcFilerQTree == null && destFilerQTree != null)
                {
                    // Reached when the source has no qtree but the destination has one, which
                    // gives a volume-to-qtree link.
                    snapvault = new GaldaLor.Synergy.Model.Things.SnapVault()
                    {
                        Model = modelAndSaver.Model,
                        Source = srcFilerVolume,
                        Destination = destFilerQTree
                    };

                }
                else if (srcFilerVolume != null && destFilerVolume != null)
                {
                    // Also reached when a source qtree exists but the destination qtree was not
                    // found, so that pair falls back to volume to volume.
                    snapvault = new GaldaLor.Synergy.Model.Things.SnapVault()
                    {
                        Model = modelAndSaver.Model,
                        Source = srcFilerVolume,
                        Destination = destFilerVolume
                    };
                }
                else
                {
                    continue;
                }

                // Set only after one of the branches created the object; the else branch moves to
                // the next row before this line.
                snapvault.ChangeRate = snapVaultRow.IsChangeRateNull() ? 0 : snapVaultRow.ChangeRate;
            }
        }

        /// <summary>
        /// Uses the same matching as TranslateSnapVault. Links with a qtree on either end get type
        /// QSM and volume-to-volume links get VSM. Schedule and tuning columns are copied as
        /// strings, empty when null, and a null Sync becomes false.
        /// </summary>
        private void TranslateSnapMirror(FilerDataSet.SnapMirrorDataTable snapMirrorDataTable)
        {
            foreach (FilerDataSet.SnapMirrorRow snapMirrorRow in snapMirrorDataTable.Rows)
            {
                string srcFilerName = snapMirrorRow.FilerRowByFK_Filer_SnapMirror != null ? snapMirrorRow.FilerRowByFK_Filer_SnapMirror.Hostname : string.Empty;
                string destFilerName = snapMirrorRow.FilerRowByFK_Filer_SnapMirror1 != null ? snapMirrorRow.FilerRowByFK_Filer_SnapMirror1.Hostname : string.Empty;
                string srcFilerVolumeName = snapMirrorRow.FlexVolRowByFK_FlexVol_SnapMirror != null ? snapMirrorRow.FlexVolRowByFK_FlexVol_SnapMirror.Name : string.Empty;
                string destFilerVolumeName = snapMirrorRow.FlexVolRowByFK_FlexVol_SnapMirror1 != null ? snapMirrorRow.FlexVolRowByFK_FlexVol_SnapMirror1.Name : string.Empty;
                string srcFilerQTreeName = snapMirrorRow.QtreeRow != null ? snapMirrorRow.QtreeRow.Name : string.Empty;
                string destFilerQTreeName = snapMirrorRow.DestQtree;

                // A name carried by no controller or by more than one gives null below, which
                // leaves the volumes unresolved and skips the row.
                List<Controller> srcFilers = modelAndSaver.Model.OfType<Controller>().Where(c => c.Name.Equals(srcFilerName)).ToList();
                List<Controller> destFilers = modelAndSaver.Model.OfType<Controller>().Where(c => c.Name.Equals(destFilerName)).ToList();
                Controller srcFiler = srcFilers.Count == 1 ? srcFilers[0] : null;
                Controller destFiler = destFilers.Count == 1 ? destFilers[0] : null;

                Volume srcFilerVolume = null;
                Volume destFilerVolume = null;
                Qtree srcFilerQTree = null;
                Qtree destFilerQTree = null;

                if (srcFiler != null && !string.IsNullOrEmpty(srcFilerVolumeName))
                {
                    srcFilerVolume = srcFiler.Volumes.Where(v => v.Name.Equals(srcFilerVolumeName)).Single();
                }

                if (destFiler != null && !string.IsNullOrEmpty(destFilerVolumeName))
                {
                    destFilerVolume = destFiler.Volumes.Where(v => v.Name.Equals(destFilerVolumeName)).Single();
                }

                if (srcFilerVolume != null && !string.IsNullOrEmpty(srcFilerQTreeName))
                {
                    srcFilerQTree = srcFilerVolume.Qtrees.Where(q => q.Name.Equals(srcFilerQTreeName)).Single();
                }

                if (destFilerVolume != null && !string.IsNullOrEmpty(destFilerQTreeName))
                {
                    destFilerQTree = destFilerVolume.Qtrees.Where(q => q.Name.Equals(destFilerQTreeName)).FirstOrDefault();
                }

                SnapMirror snapmirror = null;
                if (srcFilerQTree != null && destFilerQTree != null)
                {
                    snapmirror = new GaldaLor.Synergy.Model.Things.SnapMirror()
                    {
                        Model = modelAndSaver.Model,
                        Source = srcFilerQTree,
                        Destination = destFilerQTree,
                        Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.QSM
                    };
                }
                else if (srcFilerVolume != null && srcFilerQTree == null && destFilerQTree != null)
                {
                    snapmirror = new GaldaLor.Synergy.Model.Things.SnapMirror()
                    {
                        Model = modelAndSaver.Model,
                        Source = srcFilerVolume,
                        Destination = destFilerQTree,
                        Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.QSM
                    };
                }
                else if (srcFilerVolume != null && destFilerVolume != null)
                {
                    snapmirror = new GaldaLor.Synergy.Model.Things.SnapMirror()
                    {
                        Model = modelAndSaver.Model,
                        Source = srcFilerVolume,
                        Destination = destFilerVolume,
                        Type = GaldaLor.Synergy.Model.Things.SnapMirror.SnapMirrorType.VSM
                    };
                }
                else
                {
                    continue;
                }
                // Reached only when a branch above created the SnapMirror object.
                snapmirror.Options = snapMirrorRow.IsOptionsNull() ? string.Empty : snapMirrorRow.Options;
                snapmirror.Outstanding = snapMirrorRow.IsoutstandingNull() ? string.Empty : snapMirrorRow.outstanding;
                snapmirror.SchedDOM = snapMirrorRow.IsSchedDOMNull() ? string.Empty : snapMirrorRow.SchedDOM;
                snapmirror.SchedDOW = snapMirrorRow.IsSchedDOWNull() ? string.Empty : snapMirrorRow.SchedDOW;
                snapmirror.SchedHours = snapMirrorRow.IsSchedHoursNull() ? string.Empty : snapMirrorRow.SchedHours;
                snapmirror.SchedMinutes = snapMirrorRow.IsSchedMinutesNull() ? string.Empty : snapMirrorRow.SchedMinutes;
                snapmirror.Sync = snapMirrorRow.IsSyncNull() ? false : snapMirrorRow.Sync;
                // The numeric throttle is stored as its string form.
                snapmirror.Throttle = snapMirrorRow.IsThrottleNull() ? string.Empty : snapMirrorRow.Throttle.ToString();
                snapmirror.WSize = snapMirrorRow.IswsizeNull() ? string.Empty : snapMirrorRow.wsize;
            }
        }

        /// <summary>
        /// Creates one Host per row of the old host table. The OS and SnapDrive texts go through
        /// the mapping methods below; a null column gives the empty string, an unknown OS gives the
        /// unspecified name and an unknown SnapDrive text gives the empty string.
        /// </summary>
        private void TranslateHost(FilerDataSet.HostDataTable hostDataTable)
        {
            foreach (FilerDataSet.HostRow hostRow in hostDataTable.Rows)
            {
                GaldaLor.Synergy.Model.Things.Host host = new GaldaLor.Synergy.Model.Things.Host()
                {
                    Model = modelAndSaver.Model,
                    Name = hostRow.IsHostnameNull() ? string.Empty : hostRow.Hostname,
                    OS = hostRow.IsOSNull() ? string.Empty : GetRespectiveOSNameUsedInSDS5(hostRow.OS),
                    SnapDriveInstalled = hostRow.IsSnapDriveNull() ? string.Empty : GetRespectiveSnapDriveOptionUsedInSDS5(hostRow.SnapDrive)
                };
            }
        }

        /// <summary>
        /// Creates an igroup on the controller for each old row and maps its LUNs to it. Protocol
        /// is fcp only when Type is exactly FC; any other value becomes iscsi. A null ALUA column
        /// gives false.
        /// </summary>
        private void TranslateFilerIGroup(FilerDataSet.FilerRow filer, Controller controller)
        {
            foreach (FilerDataSet.iGroupRow igroupRow in filer.GetiGroupRows())
            {
                IGroup iGroup = new GaldaLor.Synergy.Model.Things.IGroup()
                {
                    Model = modelAndSaver.Model,
                    Controller = controller,
                    Name = igroupRow.IsNameNull() ? string.Empty : igroupRow.Name,
                    OSType = igroupRow.IsOSTypeNull() ? string.Empty : igroupRow.OSType,
                    Protocol = igroupRow.Type.Equals("FC") ? "fcp" : "iscsi",
                    SupportALUA = igroupRow.IsALUANull() ? false : igroupRow.ALUA
                };

                // LUN rows with a qtree are matched by qtree name and path, the others by volume
                // name and path; a row with neither relation stays unmatched.
                foreach (FilerDataSet.LUNRow filerIGroupLunRow in igroupRow.GetLUNRows())
                {
                    Lun lun = null;
                    if (filerIGroupLunRow.QtreeRow != null)
                    {
                        // LUNs are matched on this controller by qtree or volume name and by their
                        // path, so each LUN row maps its own LUN.
                        lun = controller.Volumes.SelectMany(v => v.Luns).Where(l=> l.Qtree != null && l.Qtree.Name.Equals(filerIGroupLunRow.expQTree) && l.ShortPath.Equals(filerIGroupLunRow.expFullPath)).FirstOrDefault();
                    }
                    else if (filerIGroupLunRow.FlexVolRow != null)
                    {
                        lun = controller.Volumes.SelectMany(v => v.Luns).Where(l => l.Volume != null && l.Volume.Name.Equals(filerIGroupLunRow.expFlexVol) && l.ShortPath.Equals(filerIGroupLunRow.expFullPath)).FirstOrDefault();
                    }
                    if (lun == null)
                    {
                        // An unmatched LUN is skipped, and the other mappings are still added.
                        continue;
                    }
                    // Each mapping ties the new igroup to a LUN already present on this
                    // controller.
                    GaldaLor.Synergy.Model.Things.LunMapping lunMapping = new GaldaLor.Synergy.Model.Things.LunMapping()
                    {
                        Model = modelAndSaver.Model,
                        IGroup = iGroup,
                        Lun = lun
                    };
                }
            }
        }

        /// <summary>
        /// Only these exact texts are mapped; any other version or spelling gives the empty string.
        /// </summary>
        private string GetRespectiveSnapDriveOptionUsedInSDS5(string snapDrive)
        {
            switch (snapDrive)
            {
                case "SnapDrive for Windows 5":
                    return "SnapDrive5";
                case "SnapDrive for Windows 6":
                    return "SnapDrive6";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the name of the enum member as text; for example "Solaris" gives the name of
        /// Solaris_10, and any unmatched text gives the name of unspecified.
        /// </summary>
        private string GetRespectiveOSNameUsedInSDS5(string osname)
        {
            switch (osname)
            {
                case "Windows 2003":
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.Windows_2003);
                case "Windows 2008":
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.Windows_2008);
                case "Solaris":
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.Solaris_10);
                case "Redhat Linux":
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.Redhat_Linux);
                case "AIX":
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.AIX);
                case "VMWare":
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.VMWare);
                default:
                    return Enum.GetName(typeof(GaldaLor.Synergy.Model.Things.Host.OperatingSystemType), GaldaLor.Synergy.Model.Things.Host.OperatingSystemType.unspecified);
            }
        }

        /// <summary>
        /// Creates one NFS export per row. The volume is looked up only when expVolume is set, and
        /// the qtree only when a volume was found; either may end up null, and the export is still
        /// created.
        /// </summary>
        private void TranslateFilerNFSExport(FilerDataSet.FilerRow filer, Controller controller)
        {
            foreach (FilerDataSet.NFSExportRow filerNFSExport in filer.GetNFSExportRows())
            {
                Volume volume = !filerNFSExport.IsexpVolumeNull() ? controller.Volumes.Where(v => v.Name.Equals(filerNFSExport.expVolume)).FirstOrDefault() : null;
                Qtree qtree = !filerNFSExport.IsexpQtreeNull() && volume != null ? volume.Qtrees.Where(q => q.Name.Equals(filerNFSExport.expQtree)).FirstOrDefault() : null;

                NFSExport nfsExport = new NFSExport()
                {
                    Model = controller.Model,
                    Controller = controller,
                    ExportString = filerNFSExport.IsExportStringNull() ? string.Empty : filerNFSExport.ExportString,
                    Hostname = filerNFSExport.IsHostnameNull() ? string.Empty : filerNFSExport.Hostname,
                    Qtree = qtree,
                    Volume = volume,
                    RelativePath = filerNFSExport.IsPathNull() ? string.Empty : filerNFSExport.Path
                };
            }
        }

        /// <summary>
        /// Resolves volume and qtree the same way as NFS exports, then creates the share and its
        /// ACL entries.
        /// </summary>
        private void TranslateFilerCIFSShare(FilerDataSet.FilerRow filer, Controller controller)
        {
            FilerDataSet.CIFSShareRow[] filerCIFSShare = filer.GetCIFSShareRows();
            foreach (FilerDataSet.CIFSShareRow filerCIFSShareRow in filerCIFSShare)
            {
                Volume volume = !filerCIFSShareRow.IsexpVolumeNull() ? controller.Volumes.Where(v => v.Name.Equals(filerCIFSShareRow.expVolume)).FirstOrDefault() : null;
                Qtree qTree = !filerCIFSShareRow.IsexpQtreeNull() && volume != null ? volume.Qtrees.Where(q => q.Name.Equals(filerCIFSShareRow.expQtree)).FirstOrDefault() : null;

                CIFSShare cifsShare = new GaldaLor.Synergy.Model.Things.CIFSShare()
                {
                    Model = modelAndSaver.Model,
                    Name = filerCIFSShareRow.Name,
                    Volume = volume,
                    Qtree = qTree,
                    RelativePath = filerCIFSShareRow.IsPathNull() ? string.Empty : filerCIFSShareRow.Path,
                };
                // Runs after the share is built, since each ACL entry is attached to the share's
                // AccessControlList.
                TranslateCIFSShareACLRows(filerCIFSShareRow, cifsShare);
            }
        }

        /// <summary>
        /// Each ACL row becomes an entry on the share's AccessControlList; null rights or a null
        /// user group become empty strings.
        /// </summary>
        private void TranslateCIFSShareACLRows(FilerDataSet.CIFSShareRow filerCIFSShare, GaldaLor.Synergy.Model.Things.CIFSShare cifsShare)
        {
            foreach (FilerDataSet.ACLRow filerCIFSShareAcl in filerCIFSShare.GetACLRows())
            {
                GaldaLor.Synergy.Model.Things.ACLEntry aclEntry = new GaldaLor.Synergy.Model.Things.ACLEntry()
                {
                    Model = cifsShare.Model,
                    AccessControlList = cifsShare.AccessControlList,
                    Rights = filerCIFSShareAcl.IsACLRightNull() ? string.Empty : filerCIFSShareAcl.ACLRight,
                    UserGroup = filerCIFSShareAcl.IsACLUserGroupNull() ? string.Empty : filerCIFSShareAcl.ACLUserGroup
                };
            }
        }

        /// <summary>
        /// Copies filer options onto the controller's options by name. A new name with a null value
        /// is added as the empty string, while an existing name is overwritten with the row's
        /// value, or with null when the column is null.
        /// </summary>
        private void TranslateFilerOptions(FilerDataSet.FilerRow filer, Controller controller)
        {
            FilerDataSet.OptionsRow[] filerOptions = filer.GetOptionsRows(); 
            foreach (FilerDataSet.OptionsRow filerRow in filerOptions)
            {
                if (controller.Options.ContainsKey(filerRow.Name))
                {
                    controller.Options[filerRow.Name] = filerRow.IsValueNull() ? null : filerRow.Value;
                }
                else
                {
                    controller.Options.Add(filerRow.Name, filerRow.IsValueNull() ? string.Empty : filerRow.Value);
                }
            }
        }

        /// <summary>
        /// Both hostname and imported serial number must match; the first match is returned, or
        /// null when none matches.
        /// </summary>
        private Controller GetControllerIfAlreadyExist(string hostName, string serialNumber, ScenarioModel scenarioModel)
        {
            return scenarioModel.OfType<Controller>().Where(c=>c.Name.Equals(hostName) && c.ImportedSerialNumber.Equals(serialNumber)).FirstOrDefault();
        }

        /// <summary>
        /// Loads the XML with constraints off so that reading does not stop on constraint checks,
        /// then turns constraints on to validate. If that throws, every row with an error is shown
        /// in a message box and the data set is still returned and translated.
        /// </summary>
        private FilerDataSet GetSDS4FilerDataSetFromMemoryStream(MemoryStream memStream)
        {
            FilerDataSet filerDataSet = new FilerDataSet();
            filerDataSet.EnforceConstraints = false;
            filerDataSet.ReadXml(memStream);
            try
            {
                filerDataSet.EnforceConstraints = true;
            }
            catch (Exception)
            {
                foreach (DataTable table in filerDataSet.Tables)
                {
                    if (table.HasErrors)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            if (row.HasErrors)
                            {
                                MessageBox.Show("Error in Table: " + table.TableName + " with row error: " + row.RowError);
                            }
                        }
                    }
                }
            }
            return filerDataSet;
        }

        /// <summary>
        /// Creates the plugin and its context for the model and parses the serialized state. It
        /// returns the child of type nodeSerializedData under the user selections when the root
        /// node's type equals the plugin's Id, and null when the state is empty or the root does
        /// not match.
        /// </summary>
        private com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNode GetNodeSerializedData()
        {
            plugin = new StorageDesignStudio4Plugin();
            pluginContext = pluginContextFactory.MakePluginContext(plugin, modelAndSaver.Model);
            string xml = pluginContext.SerializedPluginState;
            if (!string.IsNullOrEmpty(xml))
            {
                com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNodeFactory nodeFactory = com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNodeFactory.Instance;
                com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioDataRootNode dataNode = nodeFactory.createNode(xml) as com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioDataRootNode;
                // The as cast yields null for any other node kind, which is then treated the same
                // as a missing node.
                if (dataNode != null && dataNode.NodeType == plugin.Id)
                {
                    com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNode userSelections = dataNode.UserSelections;
                    return userSelections.FindChildNodeByType("nodeSerializedData", false);
                }
            }
            return null;
        }

        /// <summary>
        /// Replaces the stored plugin state with a fresh root node for the plugin whose selections,
        /// results and model are empty, so the old-format data is not read again. It depends on
        /// plugin and pluginContext set in GetNodeSerializedData.
        /// </summary>
        private void DeleteSDS4Data()
        {
            com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNodeFactory nodeFactory = com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioNodeFactory.Instance;
            com.galdalor.pelnevan.synergy.pluginAPI.MyPortfolioDataRootNode tempDataNode = nodeFactory.createDataRootNode(plugin);
            tempDataNode.Specifications.DatabaseSource = plugin.Name;
            if (tempDataNode != null)
            {
                tempDataNode.UserSelections.Children.Clear();
                tempDataNode.Results.Children.Clear();
            }
            if (tempDataNode.Model != null)
            {
                tempDataNode.Model.Clear();
            }
            // A new empty PortableModel takes the place of any previous model before the node is
            // written back.
            tempDataNode.Model = new PortableModel();
            // Writing this XML into the context replaces the state read at the start of GetResult.
            pluginContext.SerializedPluginState = tempDataNode.toXML("");
        }
    }
}

/*
 * Keeps the PCI card setup of a storage system's controllers in step with the platform it is bound
 * to, for display and editing. It builds one slot view model per slot number and, per card
 * category, a list of supported cards. Picking a card from a category list puts it in that card's
 * preferred slot on the first controller. Weak listeners on each controller's card collection and
 * on the platform binding rebuild the slots on every event, and a platform change also clears the
 * cached card lists so they are built again. The isUpdatingCompatibleCards flag keeps the
 * selection setters from adding cards while those lists are being replaced.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public partial class ControllerPCICardsViewModel : IWeakEventListener
    {
        readonly StorageSystem storageSystem;
        bool isManualConfiguration;
        /// <summary>
        /// True only while PopulateCompatibleCardsByCategory runs; AddPCICard checks it so that
        /// selection setters fired while the bound lists are replaced add no card.
        /// </summary>
        bool isUpdatingCompatibleCards;

        /// <summary>
        /// Also serves as a cache marker: while it is non-null the category lists are not rebuilt,
        /// and setting it to null forces a rebuild on the next DisplayPCICardInformation.
        /// </summary>
        ObservableCollection<BoundPlatformOSCardRow> supportedPciCards;
        public ObservableCollection<BoundPlatformOSCardRow> SupportedPCICards
        {
            get { return supportedPciCards; }
            set { supportedPciCards = value; }
        }

        ObservableCollection<BoundPlatformOSCardRow> compatibleNetworkCards;
        public ObservableCollection<BoundPlatformOSCardRow> CompatibleNetworkCards
        {
            get { return compatibleNetworkCards; }
            set { compatibleNetworkCards = value; }
        }

        ObservableCollection<BoundPlatformOSCardRow> compatibleDiskShelfAdapters;
        public ObservableCollection<BoundPlatformOSCardRow> CompatibleDiskShelfAdapters
        {
            get { return compatibleDiskShelfAdapters; }
            set { compatibleDiskShelfAdapters = value; }
        }

        ObservableCollection<BoundPlatformOSCardRow> compatibleOtherAdapters;
        public ObservableCollection<BoundPlatformOSCardRow> CompatibleOtherAdapters
        {
            get { return compatibleOtherAdapters; }
            set { compatibleOtherAdapters = value; }
        }

        ObservableCollection<ControllerPCICardSlotViewModel> pciCardsSlots;
        public ObservableCollection<ControllerPCICardSlotViewModel> PCICardsSlots
        {
            get { return pciCardsSlots; }
            set { pciCardsSlots = value; }
        }

        IProvideUndo undoProvider;
        /// <summary>
        /// Fields are set before DisplayPCICardInformation because each slot view model is built
        /// with storageSystem and UndoProvider; listeners are hooked only after the first
        /// population.
        /// </summary>
        public ControllerPCICardsViewModel (StorageSystem system, IProvideUndo undoProvider)
        {
            this.storageSystem = system;
            this.UndoProvider = undoProvider;
            isManualConfiguration = false;
            DisplayPCICardInformation();
            HookUpListeners(system);
        }

        public IProvideUndo UndoProvider
        {
            get { return undoProvider; }
            private set { undoProvider = value; }
        }

        void PopulatePCICardsSlots()
        {
            // A fresh collection is made on each call, and the single notification at the end
            // tells the view to rebind; with no known platform the collection stays empty.
            PCICardsSlots = new ObservableCollection<ControllerPCICardSlotViewModel>();
            
            if (storageSystem.BoundPlatformIfKnown != null)
            {
                IEnumerable<Card> configuredCards = storageSystem.Controllers.SelectMany(c => c.Cards);
                IEnumerable<int> configuredSlotNumbers = configuredCards.Select(c => c.Slot);
                
                int controllerCount = storageSystem.BoundPlatformIfKnown.PlatformModelRow.GetControllerCount();
                // Integer division, so for example 9 PCI slots over 2 controllers gives 4 slots
                // per canister, numbered 1 to 4.
                int slotsPerCanister = storageSystem.BoundPlatformIfKnown.PlatformModelRow.PCISlotCount/controllerCount;

                IEnumerable<int> allSlots = slotsPerCanister == 0 ?
                    Enumerable.Empty<int>() : Enumerable.Range(1, slotsPerCanister);                

                // Adds the slots of already configured cards, so a card in slot 6 on a 4-slot
                // canister still gets a row; slot 0 is dropped, and for example slots 1 to 4 with
                // cards in slots 2, 6 and 0 give 1, 2, 3, 4, 6.
                IEnumerable<int> combinedSlots =
                    allSlots.Concat(configuredSlotNumbers).Where(s => s != 0).Distinct().OrderBy(s => s);

                foreach (int slot in combinedSlots)
                {
                    ControllerPCICardSlotViewModel newSlot = new ControllerPCICardSlotViewModel(storageSystem, UndoProvider, slot);
                    newSlot.Parent = this;
                    newSlot.IsManualConfigurationSelected = isManualConfiguration;
                    // Gets the first configured card with this slot number from any controller, or
                    // null when no card uses the slot; configuredCards is lazy and is enumerated
                    // again for each slot.
                    newSlot.InvalidCard = configuredSlotNumbers.Contains(slot)?
                        configuredCards.Where(c=>c.Slot == slot).FirstOrDefault() : null;
                    PCICardsSlots.Add(newSlot);
                }
            }
            OnPropertyChanged("PCICardsSlots");
        }

        void PopulateCompatibleCardsByCategory()
        {
            isUpdatingCompatibleCards = true;
            // Lists are built only once per platform, so card collection changes that call this
            // again skip the rebuild.
            if (SupportedPCICards == null)
            {
                DetermineSupportedPCICards availableCardsMap = new DetermineSupportedPCICards(storageSystem.BoundPlatformIfKnown);
                SupportedPCICards = availableCardsMap.GetAllSupportedPCICards();
                CompatibleNetworkCards = GetDistinctPCICardsListByCategory(availableCardsMap, PCICardCategory.Network);
                CompatibleDiskShelfAdapters = GetDistinctPCICardsListByCategory(availableCardsMap, PCICardCategory.DiskShelfAdapter);
                CompatibleOtherAdapters = GetDistinctPCICardsListByCategory(availableCardsMap, PCICardCategory.Other);
                OnPropertyChanged("CompatibleNetworkCards");
                OnPropertyChanged("CompatibleDiskShelfAdapters");
                OnPropertyChanged("CompatibleOtherAdapters");
            }
            isUpdatingCompatibleCards = false;
        }

        static ObservableCollection<BoundPlatformOSCardRow> GetDistinctPCICardsListByCategory (
            DetermineSupportedPCICards cardsList, PCICardCategory category)
        {
            // Grouping by part number keeps only the first row for each part, in order of first
            // appearance, so a card offered through several rows is listed once.
            return new ObservableCollection<BoundPlatformOSCardRow>(
                (from c in cardsList.GetPCICardsListByCategory(category) group c by c.CardRow.PartNumber into g select g.First())
                );
        }
        
        [AlsoNotifyForDerivedProperties("IsAutomaticConfiguration")]
        public bool IsManualConfiguration
        {
            get { return isManualConfiguration; }
            set
            {
                this.isManualConfiguration = value;
                // Pushes the mode to every existing slot; slots built later take it from
                // isManualConfiguration in PopulatePCICardsSlots.
                PCICardsSlots.ToList().ForEach(delegate(ControllerPCICardSlotViewModel viewModel)
                {
                    viewModel.IsManualConfigurationSelected = value;
                });
            }
        }

        public bool IsAutomaticConfiguration
        {
            get { return (!isManualConfiguration); }
        }

        /// <summary>
        /// Works as a command rather than a stored value: the getter always returns null, so the
        /// selector shows nothing selected and each selection reaches AddPCICard.
        /// </summary>
        public BoundPlatformOSCardRow SelectedNetworkPCICard
        {
            get { return null; }
            set
            {
                AddPCICard(value);
            }
        }

        public BoundPlatformOSCardRow SelectedDiskShelfAdapterPCICard
        {
            get { return null; }
            set
            {
                AddPCICard(value);
            }
        }

        public BoundPlatformOSCardRow SelectedOtherPCICard
        {
            get { return null; }
            set
            {
                AddPCICard(value);
            }
        }

        void HookUpListeners(StorageSystem system)
        {
            // Get notifications when the PCI cards change on any controller
            system.Controllers.ToList().ForEach(delegate(Controller c) 
                {
                    // Weak listeners let this view model be collected even while controllers
                    // outlive it; only controllers present at construction are hooked.
                    CollectionChangedEventManager.AddListener(c.Cards, this);
                });
            
            // Get notifications when the platform model we bind to changes
            PropertyChangedEventManager.AddListener(system, this, "BoundPlatformIfKnown");   
        }

        /// <summary>
        /// Category lists are built before the slots, matching the order the constructor and the
        /// event handler need.
        /// </summary>
        void DisplayPCICardInformation()
        {
            PopulateCompatibleCardsByCategory();
            PopulatePCICardsSlots();
        }

        void AddPCICard(BoundPlatformOSCardRow value)
        {
            // Selections made while the category lists are being swapped are ignored.
            if (!isUpdatingCompatibleCards)
                DropCardInPreferredSlot(value);
        }

        void DropCardInPreferredSlot(BoundPlatformOSCardRow boundPlatformOSCardRow)
        {
            // With no controllers there is no controller to ask for a preferred slot, so nothing
            // is added.
            if (storageSystem.Controllers.Count == 0) 
                return;

            // The preferred slot is looked up for the first controller only; a null result is
            // treated as all preferred slots being taken.
            BoundPlatformOSCardSlotPrefsRow preferredSlotRow =
                boundPlatformOSCardRow.GetPreferredSlot(storageSystem.Controllers.FirstOrDefault());

            if (preferredSlotRow != null)
            {
                // Slot numbers in PCICardsSlots are distinct, so at most one matches; if the
                // preferred slot has no row the card is silently not placed.
                ControllerPCICardSlotViewModel cardSlot = PCICardsSlots.Where(delegate (ControllerPCICardSlotViewModel slot)
                {
                    return slot.SlotNumber.Equals(preferredSlotRow.SlotNumber);
                }).SingleOrDefault();

                if (cardSlot != null)
                    cardSlot.SelectedPCICard = boundPlatformOSCardRow;
            }
            else
            {
                Notifier.Current.NotifyUser(Model.Validation.Message.Level.Warning, 
                    "Didn't add card: preferred slots already occupied by other cards.");
            }
        }

        #region IWeakEventListener Members

        /// <summary>
        /// Every weak event rebuilds the slot list; only a property change that cannot be ignored
        /// also clears SupportedPCICards, so the category lists are rebuilt for the new platform,
        /// and returning true marks the event handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager)
                && !e.EventCanBeIgnored())
            {
                // Clear out filter list when board platform changes
                SupportedPCICards = null;
            }

            DisplayPCICardInformation();
            return true;
        }

        #endregion

    }
}

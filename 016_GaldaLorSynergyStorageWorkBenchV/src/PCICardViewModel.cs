using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

using GaldaLor.Synergy.StorageWorkBench.Model;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;


namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class PCICardViewModel
    {
        #region PrivateInstanceVariablesAndClassInit

        private SysConfigCardRow selectedPCICard;

        #endregion
        #region PublicProperties
        public StorageSystem SelectedSystem { get; set; }
        public ObservableCollection<PCICardDetailViewModel> PCICardViews { get; set;  }
        //Supported adapters within each category 
        public ObservableCollection<SysConfigCardRow> SupportedNetworkAdapters { get; set; }
        public ObservableCollection<SysConfigCardRow> SupportedDiskShelfAdapters { get; set; }
        public ObservableCollection<SysConfigCardRow> SupportedOtherAdapters { get; set; }

        /// <summary>
        /// The currently selected PCI card
        /// </summary>
        public SysConfigCardRow SelectedPCICard
        {
            get
            {
                return this.selectedPCICard;
            }
            set
            {
                //find a free PCI slot for this storage system to host the card
                PCICardDetailViewModel cardView = this.AutomaticFoundFirstFitSlot();
                // When no slot is free the pick is dropped and the user has already seen the
                // message.
                if(cardView != null)
                    cardView.AssignPCICard(value.PartNumberMask, value.Description);
                //reset the selected card both for reuse and avoid one time double save to db!
                this.selectedPCICard = null;
                
            }
        }
        #endregion

        #region Constructors
        public PCICardViewModel(StorageSystem system)
        {
            this.SelectedSystem = system;
            this.PCICardViews = new ObservableCollection<PCICardDetailViewModel>();
            int numberOfCards = this.GetNumberOfPCICards();
            for (int i = 0; i < numberOfCards; i++)
            {
                //simplify the logic to check if there is an card existing in the slot for the system.
                Card cardAtTheSlot = null;
                // Only the first controller's cards mark slots as occupied; an empty Controllers
                // collection leaves every slot free.
                if (this.SelectedSystem.Controllers != null
                    && this.SelectedSystem.Controllers.FirstOrDefault() != null
                    && this.SelectedSystem.Controllers.FirstOrDefault().Cards != null)
                    cardAtTheSlot = this.SelectedSystem.Controllers.FirstOrDefault().Cards.Where(card => card.Slot == i + 1).SingleOrDefault();

                
                if (cardAtTheSlot != null)
                    this.PCICardViews.Add(new PCICardDetailViewModel(this, i + 1) { IsOccupied = true , CardDescription=cardAtTheSlot.Description ,PartNumber=cardAtTheSlot.PartNumberMask});
                else
                    this.PCICardViews.Add(new PCICardDetailViewModel(this, i + 1));
            }
            this.SupportedNetworkAdapters = FetchBoundedPCICardsForSystem.FetchBoundedNetWorkCards(this.SelectedSystem.BoundPlatformIfKnown);
            this.SupportedDiskShelfAdapters = FetchBoundedPCICardsForSystem.FetchBoundedDiskAdapters(this.SelectedSystem.BoundPlatformIfKnown);
            this.SupportedOtherAdapters = FetchBoundedPCICardsForSystem.FetchBoundedOtherCards(this.SelectedSystem.BoundPlatformIfKnown);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Find first card slot which is not occupied
        /// </summary>
        /// <returns></returns>
        private PCICardDetailViewModel AutomaticFoundFirstFitSlot()
        {
            try
            {
                // First throws InvalidOperationException when every slot is occupied, which the
                // catch turns into a message.
                PCICardDetailViewModel slot = PCICardViews.Where((card) => { return !card.IsOccupied; }).First();
                return slot;
            }
            catch(InvalidOperationException)
            {
                MessageBox.Show("No empty slot is found for the PCI card you selected!", "Can't Allocate PCI Card", MessageBoxButton.OK);
                return null;
            }
        }
        
        /// <summary>
        /// Update the PCICardViews when there is a change to the numbers of controllers
        /// either user select a different platform or a suggestion used.
        /// Not use recreating the entirely PCICardViews
        /// </summary>
        public void UpdatePCICards()
        {
            int numberOfCards = this.GetNumberOfPCICards();
            int currentNumberOfPCICardViews = this.PCICardViews.Count;
            if (numberOfCards > currentNumberOfPCICardViews)
            {
                for (int i = 1; i <= (numberOfCards - currentNumberOfPCICardViews); i++)
                {
                    // New slots continue the numbering, e.g. going from 4 to 6 slots adds slot
                    // numbers 5 and 6.
                    this.PCICardViews.Add(new PCICardDetailViewModel(this, currentNumberOfPCICardViews + i));
                }
            }
            else if (numberOfCards < currentNumberOfPCICardViews)
            {
                // Slots are trimmed from the end: slot numbers run 1..count with no gaps, so views
                // above the new count are the ones dropped.
                for (int i = numberOfCards + 1; i <= currentNumberOfPCICardViews; i++)
                {
                    //double assurance to avoid exception when removing.
                    SelectedSystem.Controllers.ToList().ForEach(controller =>
                    {
                        // The lambda captures the loop variable i, but ToList runs the filter at
                        // once, so each pass sees its own slot number.
                        IEnumerable<Card> cards = controller.Cards.ToList().Where(card => card.Slot == i);
                        if (cards != null)
                            cards.ToList().ForEach(c =>
                            {
                                c.Delete();
                            });
                    });
                    // Cards in this slot are deleted from every controller before the view is
                    // removed; Single throws unless exactly one view has this slot number, so slot
                    // numbers must stay unique.
                    this.PCICardViews.Remove(this.PCICardViews.ToList().Where(c => c.SlotNumber == i).Single());
                }
            }
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("PCICardViews");
        }
        /// <summary>
        /// Calculate the number of PCI cards for a platform
        /// if it is clustered, then the slot count is halved.
        /// </summary>
        /// <returns></returns>
        private int GetNumberOfPCICards()
        {
            PlatformModelRow platformModel = this.SelectedSystem.BoundPlatformIfKnown.PlatformModelRow;
            // For a clustered platform each controller gets half the slots, e.g. 8 slots gives 4;
            // an odd count rounds down.
            return platformModel.IsClustered() ? platformModel.PCISlotCount / 2 : platformModel.PCISlotCount;
        }
        #endregion
    }
}

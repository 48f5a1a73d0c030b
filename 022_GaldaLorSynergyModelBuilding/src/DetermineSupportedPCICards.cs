namespace GaldaLor.Synergy.Model.Building
{
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// Determine the supported cards for the given DM boundplatform/os combination.
    /// </summary>
    public class DetermineSupportedPCICards
    {
        /// <summary>
        /// Maps each category to a comma-separated list of catalogue category names. These are
        /// matched by substring against each card's category.
        /// </summary>
        Dictionary<PCICardCategory, string> cardCategoryList;
        BoundPlatformOSRow boundPlatformOSRow;
        ObservableCollection<BoundPlatformOSCardRow> compatiblePCICardsList;
        
        /// <summary>
        /// Constructor of DetermineSupportedPCICards
        /// </summary>
        /// <param name="boundPlatformOSRow">BoundPlatformOSRow object</param>
        public DetermineSupportedPCICards(BoundPlatformOSRow boundPlatformOSRow)
        {
            this.boundPlatformOSRow = boundPlatformOSRow;            

            // The card list itself is loaded lazily on first request, not in the constructor.
            CreatePCICardCategoryDictionary();            
        }       

        /// <summary>
        /// This method create the dictionary of pci card category with the 3 categories
        /// Network, DiskShelfAdapter, Other
        /// The values (in our lingo the Key) are the comma seperated string of 
        /// the card categories
        /// </summary>        
        private void CreatePCICardCategoryDictionary()
        {
            cardCategoryList = new Dictionary<PCICardCategory, string>();
            // Each entry must contain the exact category text, because the match below is a plain
            // string Contains.
            cardCategoryList.Add(PCICardCategory.Network, "Networking, Networking (high performance), MetroCluster, ClusterMode/Networking");
            cardCategoryList.Add(PCICardCategory.DiskShelfAdapter, "Storage, Storage for Mirroring");
            cardCategoryList.Add(PCICardCategory.Other, "Block Access, Block Access (high performance), NVRAM, NVRAM/HA Interconnect, Performance Acceleration, " +
                                    "Remote Administration, Tape, Vertical IO");            
        }

        /// <summary>
        /// Create PCI card list filtered by BoundPlatformOSId column, ordered by ascending PartNumber 
        /// </summary>        
        private void InitializeCompatiblePCICardsListIfNull()
        {
            //lazily create the list
            if (compatiblePCICardsList == null)
            {
                BoundPlatformOSCardDataTable allCompatibleCards = LazyDataManagerLoader.DataManager.BoundPlatformOSCard;
                // Keeps only the cards bound to this platform/OS id, sorted by part number so
                // lists come out in a stable order.
                IOrderedEnumerable<BoundPlatformOSCardRow> cardList = allCompatibleCards
                                          .Where<BoundPlatformOSCardRow>(row => row.BoundPlatformOSRow.BoundPlatformOSId.Equals(boundPlatformOSRow.BoundPlatformOSId))
                                          .OrderBy<BoundPlatformOSCardRow, string>(row => row.CardRow.PartNumber);

                // Built once per instance. Changes to the data table afterwards are not reflected.
                compatiblePCICardsList = new ObservableCollection<BoundPlatformOSCardRow>(cardList);
            }
        }

        /// <summary>
        /// This method returns a PCI Card List filtered by the PCI Card Category.
        /// Creating the compatiblePCICards List for the Selected BoundPlatformOS.
        /// Filters PCICardList by card category    
        /// </summary>
        /// <param name="category">PCI Card category</param>
        /// <returns>List of compatible PCI Cards filtered by PCI Card Category</returns>
        public ObservableCollection<BoundPlatformOSCardRow> GetPCICardsListByCategory(PCICardCategory category)
        {            
            InitializeCompatiblePCICardsListIfNull();

            //Now filter the Compatible PCI Cards by the given category             
            return new ObservableCollection<BoundPlatformOSCardRow>(compatiblePCICardsList.Where<BoundPlatformOSCardRow>(row => cardCategoryList[category].Contains(row.CardCategoryRow.CardCategory)));
        }

        /// <summary>
        /// This method returns all the pci cards irrespective of the category.
        /// </summary>
        /// <returns>List of all the compatible pci cards for the boundplatofmorm os</returns>
        public ObservableCollection<BoundPlatformOSCardRow> GetAllSupportedPCICards()
        {            
            InitializeCompatiblePCICardsListIfNull();
            // Returns the cached collection itself, so changes made by the caller affect later
            // category queries on this instance.
            return this.compatiblePCICardsList;
        }

    }
}

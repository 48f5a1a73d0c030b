/*
 * Stands in for a stack in navigation lists, grouping shelves that are unstacked or embedded under
 * one StorageSystem. It watches the shelves collection through the weak
 * CollectionChangedEventManager and, on any change, raises PropertyChanged for Description so
 * bound text refreshes.
 */
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class StackOfUnstackedShelves : IWeakEventListener, INotifyPropertyChanged
    {
        public StackOfUnstackedShelves(StorageSystem storageSystem, INotifiableCollection<Shelf> shelves, bool isEmbedded)
        {
            StorageSystem  = storageSystem;
            Shelves = shelves;
            IsEmbedded = isEmbedded;
            // The weak event manager keeps the shelves collection from holding this object alive
            // through its event subscription.
            System.Collections.Specialized.CollectionChangedEventManager.AddListener(shelves, this);
        }

        public INotifiableCollection<Shelf> Shelves
        {
            get; private set;
        }
        public StorageSystem StorageSystem
        {
            get;
            private set;
        }

        public bool IsEmbedded
        {
            get;
            private set;

        }
        
        public string Description
        {
            get
            {
                string embedded = IsEmbedded ? "Embedded Shelves: " : "Unstacked shelves: ";
                // When GetDescription returns null the text reads, for example, "Unstacked
                // shelves: none".
                return embedded + (DescribesStacksAndShelvesAndDrives.GetDescription(Shelves) ?? "none");
            }

        }

        bool IWeakEventListener.ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs("Description"));
            }

            // Returning true tells the event manager the event was handled.
            return true;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}

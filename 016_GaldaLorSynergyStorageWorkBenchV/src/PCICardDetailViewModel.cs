using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using System.Windows;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class PCICardDetailViewModel: IHaveOnPropertyChangedMethod, INotifyPropertyChanged, IHaveOnExtendedPropertyChangedMethod
    {
         #region Instance Variables

        private PCICardViewModel myPCIViewModel;
        private string partNumber;
        private string cardDescription;
        private bool isOccupied;
        #endregion
        #region Public Properties
        /// <summary>
        ///Property     : SelectedSystem
        ///Name    . : SelectedSystem Type: StorageSystem
        ///Description : variable to hold the SelectedSystem.
        /// </summary> 
        public StorageSystem SelectedSystem  { get; private set; }
        /// <summary>
        ///Property     : SlotNumber
        ///Name    . : SlotNumber Type: int
        ///Description : variable to hold the slot number.
        /// </summary> 
        public int SlotNumber { get; private set; }
        /// <summary>
        ///Property     : PartNumber
        ///Name    . : PartNumber Type: String
        ///Description : variable to hold the Part Number.
        /// </summary> 
        [AlsoNotifyForDerivedProperties("CardFullDescription")]
        public string PartNumber
        {
            get { return partNumber; }
            set { partNumber = value; OnPropertyChanged("PartNumber"); OnPropertyChanged("CardFullDescription"); }
        }
        /// <summary>
        ///Property     : CardDescription
        ///Name    . : CardDescription Type: String
        ///Description : variable to hold the CardDescription.
        /// </summary> 
        [AlsoNotifyForDerivedProperties("CardFullDescription")]
        public string CardDescription
        {
            get { return cardDescription; }
            set { cardDescription = value; OnPropertyChanged("CardDescription"); OnPropertyChanged("CardFullDescription"); }
        }
        /// <summary>
        ///Property     : IsOccupied
        ///Name    . : IsOccupied Type: bool
        ///Description : variable to hold the IsOccupied.
        /// </summary> 
        public bool IsOccupied
        {
            get { return isOccupied; }
            set { isOccupied = value; OnPropertyChanged("IsOccupied"); }
        }
        /// <summary>
        ///Property     : DeleteCommand
        ///Name    . : DeleteCommand Type: ComposableCommand
        ///Description : variable to hold the DeleteCommand.
        /// </summary> 
        public ComposableCommand DeleteCommand { get; private set; }
        /// <summary>
        ///Property     : CardFullDescription
        ///Name    . : CardFullDescription Type: string
        ///Description : variable to hold the CardFullDescription.
        /// </summary> 
        public string CardFullDescription {
            // Example: part "X1" with description "Dual port" gives "X1-Dual port"; an unoccupied
            // slot always reads "empty slot" whatever the stored values.
            get {
                if (IsOccupied)
                    return string.Format("{0}-{1}", PartNumber, CardDescription);
                else
                    return "empty slot";
            }
        }
        #endregion
        #region  Constructor
        /// <summary>
        ///Constructor Summary: To set the selectedsystem and slotnumber
        /// </summary>
        public PCICardDetailViewModel(PCICardViewModel pciViewModel, int slotnumber)
        {
            myPCIViewModel = pciViewModel;
            // The system is taken from the parent once, so a later change of the parent's
            // selection does not move this slot.
            SelectedSystem = pciViewModel.SelectedSystem;
            SlotNumber = slotnumber;
            // Starts as an empty slot; PartNumber stays null until a card is assigned.
            IsOccupied = false;
            CardDescription = string.Empty;
            AttachCommands();
        }
        #endregion
        #region Method
       public void AssignPCICard(string partNumber,string cardDescription)
        {
            // IsOccupied is set before PartNumber and CardDescription, so the CardFullDescription
            // notifications raised by those two setters already read the occupied form.
            IsOccupied = true;
            PartNumber = partNumber;
            CardDescription = cardDescription;
            // One card per controller, so a system with two controllers gets two Card objects for
            // the same slot; an empty Controllers collection adds nothing but still marks the slot
            // occupied.
            foreach (Controller controller in SelectedSystem.Controllers)
            {
                
                ((BelongsToModel)new Card
                {
                    Slot = SlotNumber, 
                    Controller = controller, 
                    PartNumberMask = PartNumber,
                    Description = CardDescription
                }).Model = ((BelongsToModel)controller).Model;
            }
        }

        public void UnAssignPCICard()
        {
            // The slot fields are cleared before the cards are deleted, so the view shows an empty
            // slot even if a deletion below throws.
            IsOccupied = false;
            PartNumber = string.Empty;
            CardDescription = string.Empty;
            // Every card in this slot is deleted on each controller; a controller that holds none
            // in this slot is passed over.
            SelectedSystem.Controllers.ToList().ForEach(controller =>
                controller.Cards.ToList().Where(card => card.Slot == SlotNumber).ToList().ForEach(card => card.Delete()));
        }

        private void AttachCommands()
        {
            // The command is tied to IsOccupied, so deleting is only offered for an occupied slot
            // and the state is re-evaluated when that property changes.
            DeleteCommand = new ComposableCommand(DeleteButtonPressed, this, "IsOccupied");
        }

        public void DeleteButtonPressed()
        {            
            MessageBoxResult result = MessageBox.Show("Are your sure you want to delete the PCI Card?", "Delete", MessageBoxButton.YesNo);
            // Only an explicit No cancels; the dialog offers just Yes and No.
            if (result == MessageBoxResult.No)
                return;
            UnAssignPCICard();
        }

        /// <summary>
        ///Property Summary: Defines the Property changed
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The aspect raises PropertyChanged for the name and the derived names declared on the
            // property.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            PropertyChanged?.Invoke(this, new ExtendedPropertyChangedEventArgs(propertyName, originalValue, null));
        }
        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            PropertyChanged?.Invoke(this, new ExtendedPropertyChangedEventArgs(propertyName, originalValue, alternativeDescription));
        }
        #endregion

        #region IHaveOnPropertyChangedMethod Members

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion

        #region IHaveOnExtendedPropertyChangedMethod Members

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            OnExtendedPropertyChanged(propertyName, originalValue);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }

        #endregion
    }
}

/*
 * Presents a storage system's controller cabinet placement to the view as computed, read-only
 * properties over a shared StorageSystem. The constructor stores the system and undo provider,
 * then subscribes through weak event listeners to the system's BoundPlatformIfKnown and the first
 * controller's RackNumber. Each notification lands in ReceiveWeakEvent, which re-announces every
 * derived property, because none of them store values. Manual positioning starts on when the first
 * controller already has a rack number above zero.
 */
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    [AutoNotifyPropertyChanged]
    public partial class ControllerCabinetPositionViewModel : IWeakEventListener
    {
        public StorageSystem StorageSystem { get; private set; }
        public IProvideUndo UndoProvider { get; private set; }

        public ControllerCabinetPositionViewModel(StorageSystem system, IProvideUndo undoProvider)
        {
            StorageSystem = system;
            UndoProvider = undoProvider;
            // Listeners are attached before IsManualPositioning is set, so later rack changes are
            // tracked from construction on.
            AttachCommands();
            if (StorageSystem.Controllers.FirstOrDefault().RackNumber > 0)
            {
                IsManualPositioning = true;
            }
        }

        private void AttachCommands()
        {
            // PropertyChangedEventManager keeps only a weak reference to this listener, so the
            // model's events do not keep the view model alive.
            PropertyChangedEventManager.AddListener(StorageSystem, this, "BoundPlatformIfKnown");
            PropertyChangedEventManager.AddListener(StorageSystem.Controllers.FirstOrDefault(), this, "RackNumber");
        }

        public Controller PrimaryController
        {
            // Returns null while the system has no Model, and also when there are no controllers.
            get { return StorageSystem.Model == null ? null : StorageSystem.Controllers.ElementAtOrDefault(0); }
        }

        public Controller PartnerController
        {
            get { return StorageSystem.Model == null ? null : StorageSystem.Controllers.ElementAtOrDefault(1); }
        }

        public string PrimaryControllerName
        {
            get
            {
                // A single enclosure whose last controller has rack 0 shows the storage system's
                // name instead of the controller's name.
                return StorageSystem.IsSingleEnclosure() && StorageSystem.Controllers.Last().RackNumber == 0
                           ? StorageSystem.StorageSystemName
                           : (PrimaryController == null ? null : PrimaryController.Name);
            }
        }

        public bool IsManualPositioning { get; set; }

        public bool IsSingleChassis
        {
            // All three conditions must hold; for example, a single enclosure with rack 0 but
            // manual positioning off counts as dual chassis.
            get { return IsManualPositioning && StorageSystem.IsSingleEnclosure() && StorageSystem.Controllers.Last().RackNumber == 0; }
        }

        public bool IsDualChassis
        {
            get { return IsSingleChassis == false; }
        }
        
        public bool IsDualChassisEnabled
        {
            get { return StorageSystem.IsSingleEnclosure() && StorageSystem.IsEmbedded() == false; }
        } 

        public bool ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
        {
            // IsEnabled is raised only for rack changes, but every other derived property is
            // re-raised for any event.
            if ("RackNumber".Equals((e as PropertyChangedEventArgs).PropertyName))
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsEnabled");
            }
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PrimaryController");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PartnerController");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("StorageSystem");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PrimaryControllerName");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsDualChassisEnabled");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSingleChassis");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsDualChassis");
            // Returning true tells the event manager this listener handled the event.
            return true;
        }
    }
}

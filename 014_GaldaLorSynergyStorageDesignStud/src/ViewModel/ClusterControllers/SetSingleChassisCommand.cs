/*
 * Returns a storage system to a single-chassis layout inside one undo group, then refreshes both
 * controllers' displayed names through SetDualChassisCommand's shared helper. With a true
 * parameter the first controller is placed at rack 1, position 18, and the last controller's rack,
 * position and site are cleared to 0, 0 and null. A false parameter only raises the notifications.
 */
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class SetSingleChassisCommand : CommandWithUndoSupport
    {
        public static readonly DependencyProperty StorageSystemProperty =
            DependencyProperty.Register("StorageSystem", typeof(StorageSystem), typeof(SetSingleChassisCommand),
                                        new UIPropertyMetadata(null));

        public StorageSystem StorageSystem
        {
            get { return (StorageSystem)GetValue(StorageSystemProperty); }
            set { SetValue(StorageSystemProperty, value); }
        }

        public override bool CanExecute(object parameter)
        {
            return StorageSystem != null && parameter is bool;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            if ((bool)parameter)
            {
                // These calls pass false, so the results are fixed at rack 1 and position 18, the
                // same spot SetDualChassisCommand gives the first controller.
                StorageSystem.Controllers.First().RackNumber = GetDefaultRackNumber(false);
                StorageSystem.Controllers.First().PositionInRack = GetDefaultPositionInRack(false);

                // If Controllers holds a single entry, Last is the first controller, so it ends up
                // cleared rather than placed.
                StorageSystem.Controllers.Last().RackNumber = 0;
                StorageSystem.Controllers.Last().PositionInRack = 0;
                StorageSystem.Controllers.Last().Site = null;
            }

            SetDualChassisCommand.NotifyControllerNameChange(StorageSystem);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "Set Single Chassis";
        }

        /// <summary>
        /// Partner rack is 2 when rack units per controller exceed 3, else 1, and the non-partner
        /// is always 1, matching SetDualChassisCommand.
        /// </summary>
        private int GetDefaultRackNumber(bool isPartner)
        {
            if (isPartner)
            {
                if (StorageSystem.GetRackUnitsPerController() > 3)
                    return 2;
                else
                    return 1;
            }
            else
            {
                return 1;
            }
        }
        private int GetDefaultPositionInRack(bool isPartner)
        {
            if (isPartner)
            {
                if (StorageSystem.GetRackUnitsPerController() > 3)
                    return 18;
                else
                    return 21;
            }
            else
            {
                return 18;
            }
        }
    }
}

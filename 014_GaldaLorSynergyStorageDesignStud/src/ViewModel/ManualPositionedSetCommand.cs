/*
 * Undoable command that switches manual rack positioning on or off for the object bound to its
 * Positionable dependency property. A true parameter sets rack 1 and position 1. A false parameter
 * clears both to 0, which ManualPositionedConverter reports as false.
 */
using System.Windows;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public class ManualPositionedSetCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// As a dependency property, Positionable can be set through a XAML binding. Its default is
        /// null, which keeps the command disabled.
        /// </summary>
        public static readonly DependencyProperty PositionableProperty =
            DependencyProperty.Register("Positionable",
                                        typeof (IHaveRackPosition),
                                        typeof (ManualPositionedSetCommand),
                                        new UIPropertyMetadata(null));

        public IHaveRackPosition Positionable
        {
            get { return GetValue(PositionableProperty) as IHaveRackPosition; }
            set { SetValue(PositionableProperty, value); }
        }

        #region Overrides of CommandWithUndoSupport

        public override bool CanExecute(object parameter)
        {
            // Requiring a bool here lets ExecuteInsideUndoGroup unbox the parameter without a
            // further type check.
            return Positionable != null && parameter is bool;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            if((bool)parameter)
            {
                Positionable.RackNumber = GetDefaultRackNumber();
                Positionable.PositionInRack = GetDefaultPositionInRack();
            }
            else
            {
                // Both values go back to 0; the converter already reports false once either one is
                // 0.
                Positionable.PositionInRack = 0;
                Positionable.RackNumber = 0;
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "Enable/Disable Manual Position";
        }

        #endregion

        private int GetDefaultRackNumber()
        {
            return 1;
        }

        private int GetDefaultPositionInRack()
        {
            return 1;
        }
    }
}

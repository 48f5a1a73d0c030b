/*
 * Undoable commands edit a storage system's disk layout. They add an empty SAS stack, assign stack
 * ports through the system's preferred shelf mapper, and raise or lower the number of drives of
 * one model on a shelf. Each command checks its parameter in CanExecute, does its work in
 * ExecuteInsideUndoGroup, and supplies the text for the operation through GetOperationDescription.
 * The drive-count command reads its shelf and optional drive model from bindable dependency
 * properties and its target count from the command parameter. It fills free carrier positions via
 * GetNextEmptySlotPosition when adding and hands removal to DriveDeleteHelper.
 */
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System.Windows;
using System;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using System.Linq;
using System.Collections.Generic;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class AddStackCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Enabled only when StackCommandHelper can turn the parameter into a storage system.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            var system = StackCommandHelper.AsStorageSystem(parameter);
            return system != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The new stack is tied to its system only through the StorageSystem property in the
            // initializer; no separate add call is made here.
            var stack = new Stack
            {
                StorageSystem = StackCommandHelper.AsStorageSystem(parameter),
                Type = ShelfConnectionType.SAS
            };

            //set the name here so it won't conflict with the automatic naming - if we wait to set it until after it is added
            stack.Name = ExtendsModelObjectsToProvideNaming.DetermineNewName(stack);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add empty stack to {0}; default type to SAS", StackCommandHelper.AsStorageSystem(parameter));
        }
    }

    /// <summary>
    /// Assign ports to the preferred shelf mapper
    /// </summary>
    public class AssignStackPortsCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Enabled for any Stack parameter; the stack's storage system is not checked here.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            var selectedStack = parameter as Stack;
            return selectedStack != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var stack = parameter as Stack;
            
            // Call on the preferred mapper for the given stack
            var shelfMapper = Model.Building.ShelfMapperFactory.GetPreferredShelfMapper(stack.StorageSystem);
            // The mapper is looked up from the stack's own storage system, so the stack must
            // already belong to one.
            shelfMapper.MapStackPorts(stack);
        }

        protected override string GetOperationDescription(object parameter)
        {
            // Casts the parameter directly, so it relies on CanExecute having accepted a Stack.
            return string.Format("Automatically Assigned Ports to system" + " :{0}", ((Stack)parameter).StorageSystem.Name);
        }
    }

    /// <summary>
    /// Sets how many drives of one model a shelf holds; the target count arrives as an int command
    /// parameter.
    /// </summary>
    public class ChangeDriveCountCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Registered as dependency properties so XAML can bind the target shelf and drive row onto
        /// the command instance.
        /// </summary>
        public static readonly DependencyProperty ShelfProperty = DependencyProperty.Register("Shelf",
                                typeof(Shelf),
                                typeof(ChangeDriveCountCommand),
                                new UIPropertyMetadata(null));

        public static readonly DependencyProperty DriveRowProperty = DependencyProperty.Register("DriveRow",
                                typeof(DriveRow),
                                typeof(ChangeDriveCountCommand),
                                new UIPropertyMetadata(null));

        public Shelf Shelf
        {
            get { return (Shelf)GetValue(ShelfProperty); }
            set { SetValue(ShelfProperty, value); }
        }
        
        public DriveRow DriveRow
        {
            get { return (DriveRow)GetValue(DriveRowProperty); }
            set { SetValue(DriveRowProperty, value); }
        }

        public override bool CanExecute(object parameter)
        {
            // Requires both a bound shelf and an int parameter; a string such as "12" does not
            // qualify.
            return Shelf != null && parameter is int;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // Guards the casts and Shelf accesses below whenever execution is reached with an
            // unusable parameter or no shelf.
            if (!CanExecute(parameter))
                return;

            var newDesiredCount = (int)parameter;
            // The drive row wins. Without one, the model of the shelf's first drive is used, and
            // if that is also null, every drive on the shelf counts as the same class.
            var driveType = DriveRow ?? Shelf.Drives.FirstOrDefault()?.PhysicalModelIfKnown;

            var oldDrivesOfClass = (from d in Shelf.Drives
                                     where driveType == null || driveType == d.PhysicalModelIfKnown
                                     select d);

            var oldCountOfDrivesOfClass = oldDrivesOfClass.Count();
            var oldTotalCount = Shelf.Drives.Count;
            // With 12 drives of this model on a 24-drive shelf, a request for 20 gives a delta of
            // 8 and a request for 8 gives -4.
            var countDelta = newDesiredCount - oldCountOfDrivesOfClass;

            // Drives are added only when the shelf total afterwards stays within MaxDriveCount: 12
            // + 8 = 20 ≤ 24 adds eight drives. A request that would exceed the maximum falls to
            // the next branch. When the request is 0 and every drive belongs to this class,
            // neither branch runs.
            if (newDesiredCount > oldCountOfDrivesOfClass && oldTotalCount + countDelta <= Shelf.MaxDriveCount)
            {
                //we are ADDING drives
                bool isFirstTimeAdding = oldCountOfDrivesOfClass <= 0;
                // Drives of a class new to the shelf start in pool 0; otherwise they take the pool
                // of the shelf's first drive.
                var poolForNewDrives = isFirstTimeAdding ? 0 : Shelf.Drives.First().Pool;
                for (int i = 1; i <= countDelta; ++i)
                {
                    // The free position is recomputed on every pass from the shelf's drives as
                    // they stand at that moment.
                    var nextSlotPosition = GetNextEmptySlotPosition(Shelf);
                    var drive = new PhysicalDrive(driveType)
                    {
                        Shelf = Shelf,
                        ShelfSlot = nextSlotPosition.Item1,
                        PositionInCarrier = nextSlotPosition.Item2,
                        Pool = poolForNewDrives
                    };
                }
            }
            else if (newDesiredCount > 0 || oldTotalCount > oldCountOfDrivesOfClass)
            {
                //we are DELETING drives
                DriveDeleteHelper.DeleteDrives(Shelf, oldCountOfDrivesOfClass - newDesiredCount, driveType);
            }
            if (Shelf.Stack != null) // Need to check to see if the stack is still available to be used.
            {
                var mutableShelf = new Shelf() { Stack = Shelf.Stack }; // Just need a temporary shelf to REMOVE the stack. Once a stack doesn't have
                mutableShelf.Delete(); // a shelf, it's empty, and will be deleted.
            }
        }
        
        /// <summary>
        /// Scans carrier slots from 0 and returns (slot, position in carrier), with positions
        /// counted from 1. An empty slot gives (slot, 1), a partly filled carrier gives the
        /// position after its highest occupied one, and a full shelf gives (-1, 1). With two drives
        /// per carrier, slot 0 holding positions 1 and 2 and slot 1 holding position 1, the result
        /// is (1, 2).
        /// </summary>
        public static Tuple<int, int> GetNextEmptySlotPosition(Shelf shelf)
        {
           // The query is lazy, so each Contains call below re-reads the shelf's drives.
           IEnumerable<int?> slotsOccupied = from d in shelf.Drives select d.ShelfSlot;            

            // Requires a known shelf model, because both the slot count and the drives per carrier
            // come from it.
            for (int i = 0; i < shelf.ShelfModelIfKnown.CarrierSlotCount; ++i)
            {
                if (!slotsOccupied.Contains(i))
                {
                    return Tuple.Create(i, 1);
                }
                else if (shelf.Drives.Where(d => d.ShelfSlot == i).Count() < shelf.ShelfModelIfKnown.DrivesPerCarrier)
                {
                    // Takes the position after the highest one in the carrier, not the first gap
                    // below it.
                    int carrierNextPosition = shelf.Drives.Where(d => d.ShelfSlot == i).Max(d => d.PositionInCarrier) + 1;
                    return Tuple.Create(i, carrierNextPosition);
                }
            }

            return Tuple.Create(-1, 1);
        }

        protected override string GetOperationDescription(object parameter)
        {
            // The undo text is fixed and names neither the shelf nor the count.
            return "Change Shelf Drive Count";
        }

    }
}

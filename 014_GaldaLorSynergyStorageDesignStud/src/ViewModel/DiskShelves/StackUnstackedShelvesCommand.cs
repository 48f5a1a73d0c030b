/*
 * Undoable command that automatically stacks every unstacked shelf of a storage system. CanExecute
 * resolves the storage system from the parameter and requires at least one unstacked shelf;
 * execution, run inside the base class's undo group, hands the system to a StackBuilder with
 * SegregateDriveTypes passed on as SegregateSASSATADisks.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class StackUnstackedShelvesCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// A dependency property, defaulting to false, so XAML can set or bind it.
        /// </summary>
        public static readonly DependencyProperty SegregateDriveTypesProperty =
            DependencyProperty.Register("SegregateDriveTypes", typeof (bool), typeof (StackUnstackedShelvesCommand),
                                        new UIPropertyMetadata(false));


        public bool SegregateDriveTypes
        {
            get { return (bool) GetValue(SegregateDriveTypesProperty); }
            set { SetValue(SegregateDriveTypesProperty, value); }
        }


        public override bool CanExecute(object parameter)
        {
            var storageSystem = parameter.AsStorageSystem();
            // A parameter that resolves to no storage system disables the command.
            return storageSystem != null && storageSystem.UnstackedShelves.Count > 0;
        }


        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var mapper = new StackBuilder(parameter.AsStorageSystem()) {SegregateSASSATADisks = SegregateDriveTypes};
            mapper.AccommodateNewlyAddedShelves();
        }


        protected override string GetOperationDescription(object parameter)
        {
            var storageSystem = parameter.AsStorageSystem();
            // The count of unstacked shelves and the system's string form make up the undo text.
            int count = storageSystem.UnstackedShelves.Count;
            return string.Format("automatically stack {0} unstacked {1} from {2}", count,
                                 count.ToWellPluralizedString("shelf"), storageSystem);
        }
    }
}

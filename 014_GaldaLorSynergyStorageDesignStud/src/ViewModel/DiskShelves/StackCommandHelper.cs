/*
 * Extension that finds the StorageSystem behind a command parameter: a Shelf, Stack or
 * StackOfUnstackedShelves yields its StorageSystem property, and a StorageSystem yields itself.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public static class StackCommandHelper
    {
        public static StorageSystem AsStorageSystem(this object parameter)
        {
            if (parameter is Shelf)
            {
                return ((Shelf) parameter).StorageSystem;
            }
            if (parameter is Stack)
            {
                return ((Stack) parameter).StorageSystem;
            }
            if (parameter is StackOfUnstackedShelves)
            {
                return ((StackOfUnstackedShelves)parameter).StorageSystem;
            }
            // Any other type, or null, gives null.
            return parameter as StorageSystem;
        }
    }
}

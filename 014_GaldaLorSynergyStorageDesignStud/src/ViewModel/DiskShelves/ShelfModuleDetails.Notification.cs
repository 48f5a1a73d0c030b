/*
 * The OnPropertyChanged method and PropertyChanged event that the AutoNotifyPropertyChanged aspect
 * introduces into ShelfModuleDetails when PostSharp weaves the assembly. Written out because this build does
 * not weave and the class declares the interface the aspect would implement.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public partial class ShelfModuleDetails : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

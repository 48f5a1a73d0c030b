/*
 * The PropertyChanged event and OnPropertyChanged method that the AutoNotifyPropertyChanged aspect
 * introduces into StorageSystemLicensesViewModel when PostSharp weaves the assembly. Written out
 * because this build does not weave.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public partial class StorageSystemLicensesViewModel : INotifyPropertyChanged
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

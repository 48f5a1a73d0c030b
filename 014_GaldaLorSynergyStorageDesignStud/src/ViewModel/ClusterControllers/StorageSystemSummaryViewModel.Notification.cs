/*
 * The OnPropertyChanged method and PropertyChanged event that the AutoNotifyPropertyChanged aspect
 * introduces into StorageSystemSummaryViewModel when PostSharp weaves the assembly. Written out because this build does
 * not weave and the class declares the interface the aspect would implement.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public partial class StorageSystemSummaryViewModel : INotifyPropertyChanged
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

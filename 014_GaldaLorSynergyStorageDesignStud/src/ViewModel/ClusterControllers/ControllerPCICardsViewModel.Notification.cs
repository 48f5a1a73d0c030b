/*
 * The PropertyChanged event and OnPropertyChanged method that the AutoNotifyPropertyChanged aspect
 * introduces into the studio's view models, written out for ControllerPCICardsViewModel, whose
 * rebuild replaces the card lists and slots its view binds. Written out because this build does
 * not weave.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public partial class ControllerPCICardsViewModel : INotifyPropertyChanged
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

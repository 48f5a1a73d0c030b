/*
 * The change notification that the AutoNotifyPropertyChanged aspect introduces into LIF7ViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the OnPropertyChanged method that
 * the configuration's change handlers cast the view model to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public partial class LIF7ViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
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

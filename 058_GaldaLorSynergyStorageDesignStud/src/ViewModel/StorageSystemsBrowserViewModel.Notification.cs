/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives StorageSystemsBrowserViewModel
 * when PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * that the SelectedItem setter casts itself to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    public partial class StorageSystemsBrowserViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * The change notification that the AutoNotifyPropertyChanged aspect introduces into PortsetChildItem
 * when PostSharp weaves the assembly: the PropertyChanged event and the OnPropertyChanged method that
 * the mapping handlers cast the item to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public partial class PortsetChildItem : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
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

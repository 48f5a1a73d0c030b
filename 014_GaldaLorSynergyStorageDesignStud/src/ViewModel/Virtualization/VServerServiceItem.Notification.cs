/*
 * The change notification that the AutoNotifyPropertyChanged aspect introduces into VServerServiceItem when
 * PostSharp weaves the assembly: the PropertyChanged event and the OnPropertyChanged method that
 * the shared collection's change handler casts the item to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public partial class VServerServiceItem : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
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

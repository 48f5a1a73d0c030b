/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives SWBWorkspaceViewModel
 * when PostSharp weaves the assembly: the PropertyChanged event the constructor subscribes its own
 * PropertyChanged handler to, and the IHaveOnPropertyChangedMethod the class declares. Written out
 * because this build does not weave; the event is explicit since the handler method holds the name.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public partial class SWBWorkspaceViewModel : INotifyPropertyChanged
    {
        PropertyChangedEventHandler propertyChanged;

        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        public void OnPropertyChanged(string propertyName)
        {
            propertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

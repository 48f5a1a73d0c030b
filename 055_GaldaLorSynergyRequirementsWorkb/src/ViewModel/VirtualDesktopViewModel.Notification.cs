/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives VirtualDesktopViewModel when PostSharp
 * weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that the class declares.
 * Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel
{
    public partial class VirtualDesktopViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

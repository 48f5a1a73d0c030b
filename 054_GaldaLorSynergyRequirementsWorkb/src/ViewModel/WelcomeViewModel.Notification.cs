/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives WelcomeViewModel when PostSharp
 * weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that IsVisible's setter
 * casts itself to, so the workspace view shows or hides the welcome text. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    public partial class WelcomeViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

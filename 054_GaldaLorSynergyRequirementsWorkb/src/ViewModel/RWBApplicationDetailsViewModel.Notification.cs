/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives RWBApplicationDetailsViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that the
 * IsVisible and button visibility setters cast themselves to, so the details view shows Apply, Revert and
 * Cancel as the edits report changes. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    public partial class RWBApplicationDetailsViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives RequirementViewModel when PostSharp
 * weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that the setters of
 * IsSelected, UniqueApplicationName, NotesIcon and Visible cast themselves to, so the requirements list
 * follows selection, renames, notes and discarded entries. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    public partial class RequirementViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

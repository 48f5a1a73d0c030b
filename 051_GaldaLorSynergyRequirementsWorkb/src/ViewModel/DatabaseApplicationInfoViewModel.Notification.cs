/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives DatabaseApplicationInfoViewModel when PostSharp
 * weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that the Application setter's revert casts itself to.
 * Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel
{
    public partial class DatabaseApplicationInfoViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * The change notification that the AutoNotifyPropertyChanged aspect would give DatabaseViewModel: the PropertyChanged
 * event and the IHaveOnPropertyChangedMethod that the performance pane's visibility (the Basic/Advanced switch) casts
 * itself to, as the Exchange editor's switch does. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel
{
    public partial class DatabaseViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

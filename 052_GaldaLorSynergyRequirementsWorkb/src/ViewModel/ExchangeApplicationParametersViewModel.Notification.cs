/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives ExchangeApplicationParametersViewModel
 * when PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that
 * ShowHideControls casts itself to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.ViewModel
{
    public partial class ExchangeApplicationParametersViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

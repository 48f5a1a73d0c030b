/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives ExchangeApplicationInfoViewModel when PostSharp
 * weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod that the Application setter's revert and the basic/advanced switch (IsAdvanced) cast themselves to.
 * Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.ViewModel
{
    public partial class ExchangeApplicationInfoViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

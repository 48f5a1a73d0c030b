/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives EnvironmentalCalculator
 * when PostSharp weaves the assembly: the PropertyChanged event the cost summary listens to, the
 * IHaveOnPropertyChangedMethod that CreateEnvironmentalsView casts to, and the fields behind the
 * cost settings, which now raise it. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    public partial class EnvironmentalCalculator : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        private decimal powerCostPerKWH;
        private string currencyType;
        private CostSummaryTimeFrame timeframe;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }
    }
}

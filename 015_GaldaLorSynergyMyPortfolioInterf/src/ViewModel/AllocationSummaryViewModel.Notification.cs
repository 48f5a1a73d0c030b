/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives AllocationSummaryViewModel
 * when PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * through which InitializeChartSeriesData announces the series it replaces. Written out because this
 * build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    public partial class AllocationSummaryViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

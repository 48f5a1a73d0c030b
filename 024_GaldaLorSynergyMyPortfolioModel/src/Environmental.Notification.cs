/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives Environmental when
 * PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * that the power and weight setters cast to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    public partial class Environmental : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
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

/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives RDSQuestionaireOptionsViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * that the class casts itself to. Written out because this build does not weave (the casts threw).
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Reports.ViewModel
{
    public partial class RDSQuestionaireOptionsViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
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

/*
 * The change notification that the AutoNotifyPropertyChanged aspect introduces into SDSDisplayViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the OnPropertyChanged methods that
 * the code calls and casts to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public partial class SDSDisplayViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod, IHaveOnExtendedPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            OnPropertyChanged(propertyName);
        }

        public void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            OnPropertyChanged(propertyName);
        }
    }
}

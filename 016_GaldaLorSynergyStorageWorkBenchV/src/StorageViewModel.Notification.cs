/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives StorageViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * the code calls and casts to. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public partial class StorageViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives AddDriveConfirmDialogViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * the class declares. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public partial class AddDriveConfirmDialogViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

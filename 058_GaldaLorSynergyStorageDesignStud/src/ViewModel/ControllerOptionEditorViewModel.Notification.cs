/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives ControllerOptionEditorViewModel
 * when PostSharp weaves the assembly: the PropertyChanged event and the IHaveOnPropertyChangedMethod
 * that NotfityPropertyChanged reaches through Post.Cast. Written out because this build does not weave.
 */
using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    public partial class ControllerOptionEditorViewModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

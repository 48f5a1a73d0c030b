/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives StackDescriptionProxy when
 * PostSharp weaves the assembly: Description is announced when it is rebuilt for a new original
 * object, so StackDescriptionBlock shows the stack it is given. Written out because this build does
 * not weave.
 */
using System.ComponentModel;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public partial class StackDescriptionProxy : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            var handler = PropertyChanged;
            if (e.Property == OriginalObjectProperty && handler != null)
                handler(this, new PropertyChangedEventArgs("Description"));
        }
    }
}

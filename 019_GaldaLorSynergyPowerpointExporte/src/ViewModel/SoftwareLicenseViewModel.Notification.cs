/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives SoftwareLicenseViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the OnPropertyChanged that the
 * setters call, so the software grid shows the list Update makes.
 * Written out because this build does not weave.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.PowerpointExporter.ViewModel
{
    public partial class SoftwareLicenseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

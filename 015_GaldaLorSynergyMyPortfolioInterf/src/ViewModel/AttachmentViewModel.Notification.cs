/*
 * The change notification that the AutoNotifyPropertyChanged aspect gives AttachmentViewModel when
 * PostSharp weaves the assembly: the PropertyChanged event and the OnPropertyChanged method that the
 * AttachmentChecked setter raises (Select All ticks rows through it). Written out because this build
 * does not weave.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    public partial class AttachmentViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

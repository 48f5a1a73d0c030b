using System.ComponentModel;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// Base of the dialog view models that validate their input: WPF asks IDataErrorInfo for the
    /// errors, and the dialogs enable their OK buttons on IsValid. Subclasses override the checks.
    /// </summary>
    public abstract class BaseViewModel : INotifyPropertyChanged, IDataErrorInfo, IHaveOnPropertyChangedMethod
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Valid while no error is reported for the object as a whole.
        /// </summary>
        public virtual bool IsValid
        {
            get { return string.IsNullOrEmpty(Error); }
        }

        public virtual string Error
        {
            get { return null; }
        }

        public virtual string this[string propertyName]
        {
            get { return null; }
        }
    }
}

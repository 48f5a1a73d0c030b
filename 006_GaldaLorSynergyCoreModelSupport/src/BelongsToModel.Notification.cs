/*
 * The members that the AutoNotifyPropertyChanged aspect introduces on BelongsToModel when PostSharp
 * weaves the assembly: the PropertyChanged event, the protected virtual OnPropertyChanged and
 * OnExtendedPropertyChanged methods that subclasses call and chain to, and InitializeAspects,
 * which woven subclasses extend. Written out because this build does not weave.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    public partial class BelongsToModel : INotifyPropertyChanged, IHaveOnPropertyChangedMethod, IHaveOnExtendedPropertyChangedMethod
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            OnExtendedPropertyChanged(propertyName, originalValue, null);
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new ExtendedPropertyChangedEventArgs(propertyName, originalValue, alternativeDescription));
        }

        protected virtual void InitializeAspects()
        {
        }

        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            OnExtendedPropertyChanged(propertyName, originalValue);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }
    }
}

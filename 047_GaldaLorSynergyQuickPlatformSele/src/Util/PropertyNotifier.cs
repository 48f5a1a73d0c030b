/*
 * Base of the QPS view models: raises PropertyChanged for a property set through SetProperty when
 * the value changes, or for any names passed to FirePropertyChangedEvent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GaldaLor.Synergy.QuickPlatformSelector.Util
{
    public abstract class PropertyNotifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            FirePropertyChangedEvent(propertyName);
        }

        protected void FirePropertyChangedEvent(params string[] propertyNames)
        {
            var handler = PropertyChanged;
            if (handler == null) return;
            foreach (var propertyName in propertyNames)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

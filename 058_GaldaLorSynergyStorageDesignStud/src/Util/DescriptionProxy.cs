using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.ComponentModel;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// This is a <see cref="DependencyObject"/> Proxy that allows a Hierarchy to Steal a desired
    /// parent object's <see cref="DataContextProperty"/>
    /// </summary>
    public abstract class DescriptionProxy<T> : DependencyObjectStealingDataContext
    {
        #region Public dependency properties

        public static readonly DependencyProperty OriginalObjectProperty = DependencyProperty.Register(
           "OriginalObject", typeof(T), typeof(DescriptionProxy<T>),
           new PropertyMetadata(OnOriginalObjectPropertyChanged));
        
        //property value get/set accesor
        public T OriginalObject
        {
            get 
            {
                return (T)GetValue(OriginalObjectProperty); 
            }
            set 
            {
                SetValue(OriginalObjectProperty, value);
            }
        }

        #endregion
        
        #region Public Methods
        public T GetOriginalObject()
        {
            return OriginalObject;
        }

        public void SetOriginalObject(T value)
        {
            OriginalObject = value;
        }

        #endregion

        #region Private and Protected methods

        /// <summary>OriginalObjectProperty change callback, responsible for 
        /// the catching changes to be handed to 
        /// <see cref="OnOriginalObjectChanged(T, T)"/> as oldvalue and newvalue
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnOriginalObjectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) 
        {
            ((DescriptionProxy<T>)d).OnOriginalObjectChanged((T)e.OldValue, (T)e.NewValue);
        }

        /// <summary>
        /// Called when [original object changed].
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnOriginalObjectChanged(T oldValue, T newValue)
        {
            // Unhooking from the old value first keeps a replaced object from still driving
            // updates on this proxy.
            if (oldValue != null) UnhookFromOldValue(oldValue);
            if (newValue != null) HookToNewValue(newValue);

            // This runs even when the new value is null, so derived classes must accept null here.
            UpdateDescriptionProperties(newValue);
        }

        /// <summary>Called when [original object changed] used to 
        /// hook up any variables that we need to watch for change and apply
        /// them to the result via <see cref="UpdateDescriptionProperties(T)"/>
        /// These variables are user defined in their derived classes.
        /// </summary>
        protected abstract void HookToNewValue(T newValue);

        /// <summary>Called when [original object changed] used to 
        /// unhook any variables that we were watching for change and causing
        /// them to update the result via <see cref="UpdateDescriptionProperties(T)"/>
        /// </summary>
        protected abstract void UnhookFromOldValue(T oldValue);

        /// <summary>Called when [original object changed] or its children raise 
        /// or cause a "property value updated" event to occur to let us know to be
        /// accurate or to simply call it explicitely.
        /// </summary>
        /// <param name="value">The value.</param>
        protected abstract void UpdateDescriptionProperties(T value);

        #endregion 
    }

    /// <summary>
    /// This is a <see cref="DependencyObjectStealingDataContext"/> Proxy that allows a Hierarchy to Steal a desired
    /// parent object's <see cref="DataContextProperty"/>
    /// </summary>
    public abstract class DescriptionProxyOfNotifiable<T> : DescriptionProxy<T>,IWeakEventListener 
        where T : INotifyPropertyChanged
    {
        protected virtual IEnumerable<string> GetInterestingPropertyNames()
        {
            // An empty property name makes the weak event manager deliver every property change,
            // so the default listens to all properties.
            yield return string.Empty;
        }

        protected virtual IEnumerable<INotifyCollectionChanged> GetInterestingSubCollections(T value)
        {
            return Enumerable.Empty<INotifyCollectionChanged>();
        }

        protected override void HookToNewValue(T newValue)
        {
            foreach (var p in GetInterestingPropertyNames())
            {
                // Weak listeners let the watched object be collected without this proxy keeping it
                // alive.
                PropertyChangedEventManager.AddListener(newValue, this, p);
            }
            foreach (var c in GetInterestingSubCollections(newValue))
            {
                CollectionChangedEventManager.AddListener(c, this);
            }
        }

        /// <summary>
        /// This must enumerate the same names and collections as HookToNewValue did for the same
        /// object, or some listeners stay registered.
        /// </summary>
        protected override void UnhookFromOldValue(T oldValue)
        {
            foreach (var p in GetInterestingPropertyNames())
            {
                PropertyChangedEventManager.RemoveListener(oldValue, this, p);
            }
            foreach (var c in GetInterestingSubCollections(oldValue))
            {
                CollectionChangedEventManager.RemoveListener(c, this);
            }
        }

        #region IWeakEventListener Members

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Any event refreshes from the current OriginalObject, not from the sender, so a late
            // event from an old value still shows the current state.
            UpdateDescriptionProperties(OriginalObject);
            return true;
        }

        #endregion
    }

}

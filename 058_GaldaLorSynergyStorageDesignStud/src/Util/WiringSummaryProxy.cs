/*
 * Keeps values read from a wrapped object current. RefreshWithWire makes a new TripWire, lets the
 * subclass's Refresh read through Fetch against it, raises PropertyChanged with an empty name,
 * which by convention means all properties, and then arms the wire. When the wire trips,
 * KillWireAndRequestRefresh drops it and starts a timer that runs RefreshWithWire again, so the
 * cycle repeats. Subclasses call InitializeObject once their own state is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    [AutoNotifyPropertyChanged(NotifyBeforeApplied = true)]
    public abstract class WiringSummaryProxy<TBaseValue> : IHaveOnPropertyChangedMethod, IHaveOnExtendedPropertyChangedMethod, INotifyPropertyChanged
    {
        private readonly TBaseValue baseValue;
        /// <summary>
        /// This is non-null only from the start of a refresh pass until the wire trips, and Fetch
        /// depends on it.
        /// </summary>
        private TripWire wire;
        private ActionTimer refreshTimer;

        protected WiringSummaryProxy(TBaseValue baseValue)
        {
            this.baseValue = baseValue;
            this.refreshTimer = new ActionTimer(10, this.RefreshWithWire);
        }

        protected void InitializeObject()
        {
            Trace.TraceInformation("{0}: InitializeObject", this.GetType().Name);

            this.RefreshWithWire();
        }

        private void RefreshWithWire()
        {
            Trace.TraceInformation("{0}: RefreshWithWire", this.GetType().Name);

            this.wire = new TripWire();
            Refresh();
            // The notices the aspect raises for the properties Refresh set; this build does not weave.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            // Arming comes after Refresh, so the callback is tied to the same wire that every
            // Fetch in this pass used.
            this.wire.Arm(this.KillWireAndRequestRefresh);
        }

        private void KillWireAndRequestRefresh()
        {
            Trace.TraceInformation("{0}: KillWireAndRequestRefresh", this.GetType().Name);

            // The wire is cleared before the timer restarts, and the next pass creates a new wire
            // instead of reusing this one.
            this.wire = null;
            this.refreshTimer.Start();
        }

        protected abstract void Refresh();

        protected T Fetch<T>(Expression<Func<TBaseValue, T>> getter)
        {
            return this.wire.GetValueAndWire(this.baseValue, getter);
        }


        /// <summary>
        /// This wires a value read from an object obtained earlier in Refresh, not from the base
        /// value.
        /// </summary>
        protected T Fetch<TInterim, T>(TInterim interimValue, Expression<Func<TInterim, T>> getter)
        {
            return this.wire.GetValueAndWire(interimValue, getter);
        }


        #region Property Notifiers.

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
        }

        protected virtual void OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
        }

        /// <summary>
        /// The explicit interface methods forward to the protected virtual hooks, which do nothing
        /// here, so subclasses react by overriding the hooks.
        /// </summary>
        void IHaveOnPropertyChangedMethod.OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(propertyName);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue)
        {
            this.OnExtendedPropertyChanged(propertyName, originalValue);
        }

        void IHaveOnExtendedPropertyChangedMethod.OnExtendedPropertyChanged(string propertyName, object originalValue, string alternativeDescription)
        {
            this.OnExtendedPropertyChanged(propertyName, originalValue, alternativeDescription);
        }

        #endregion Property Notifiers.
    }
}

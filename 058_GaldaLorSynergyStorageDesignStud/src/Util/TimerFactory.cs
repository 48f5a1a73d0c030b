using System;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    //Timer abstracts a timer such as System.Windows.Threading.DispatcherTimer, and TimerFactory creates timers.
    //Since the tick handler has to be added and removed, these are abstract event adders that the derived class implements.
    //The default factory produces WrappedDispatcherTimer instances.
    
    public abstract class Timer
    {
        public abstract TimeSpan Interval { get; set; }

        /// <summary>
        /// Forwards subscription to the derived class, which attaches handlers to the underlying
        /// timer.
        /// </summary>
        public event EventHandler Tick
        {
            add { AddTickHandler(value); }
            remove { RemoveTickHandler(value); }
        }

        protected abstract void AddTickHandler(EventHandler value);
        protected abstract void RemoveTickHandler(EventHandler value);
        public abstract void Stop();
        public abstract void Start();
    }

    public abstract class TimerFactory
    {
        public static readonly TimerFactory Default;

        /// <summary>
        /// Replaceable so other timer types can be substituted; starts as Default.
        /// </summary>
        public static TimerFactory Current { get; set; }

        static TimerFactory()
        {
            Default = new DispatcherTimerFactory();
            Current = Default;
        }

        public abstract Timer MakeTimer();

        private class DispatcherTimerFactory : TimerFactory
        {
            /// <summary>
            /// Each call returns a new, independent timer.
            /// </summary>
            public override Timer MakeTimer()
            {
                return new WrappedDispatcherTimer();
            }
        }
    }
}

using System;
using System.Windows;
using GaldaLor.Synergy.Model.Validation;
namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Singleton that manages the one true path from any data context
    /// in the StorageDesignStudio to the user, a human being;
    /// provides a place to funnel messages and surface them to the user,
    /// keeping the UI responsible for managing all user interactions.
    /// </summary>
    public abstract class Notifier : INotifyTheUser
    {      
        public static INotifyTheUser OfLastResort { get; private set; }
        static Notifier()
        {
            // The fallback is set before Current, so Current is never null unless set to null
            // later.
            OfLastResort = new NotifierOfLastResortImplementation();
            Current = OfLastResort;
        }

        /// <summary>
        /// Give this notifier whatever it might want, so it can
        /// deliver alerts to the user.
        /// </summary> 
        [Obsolete("For emergencies only. Find a way of providing an INotifyTheUser as an argument.")] 
        public static INotifyTheUser Current { 
            get;
            set; 
        }

        public abstract void NotifyUser(Message.Level level, string format, params object[] args);

        /// <summary>
        /// Initially <see cref="Current"/> is the singleton of last resort,
        /// <see cref="Notifier.OfLastResort"/>.
        /// </summary>
        protected Notifier() { }

        private class NotifierOfLastResortImplementation : Notifier
        {
            public override void NotifyUser(Message.Level level, string format, 
                params object[] args)
            {
                // Format with new args
                var message = args.Length == 0 ? format : string.Format(format, args);
                // The level name is used as the caption of the message box.
                var image = level.ToString();

                MessageBox.Show(message, image, MessageBoxButton.OK);
            }
        }
    }
}

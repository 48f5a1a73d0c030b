/*
 * Wraps the sender and arguments of an original event so a relay can raise a new event under its
 * own sender while handlers still reach the source; both are stored unchecked and never change.
 */
using System;

namespace GaldaLor.Synergy.Core.ModelSupport
{

    /// <summary>
    /// Provides a common mechanism to relay indexed collection changed events,
    /// while preserving sender and event args of the original event.
    /// </summary>
    public class IndexedCollectionChangedEventArgs : EventArgs
    {

        private readonly object sender;
        private readonly EventArgs eventArgs;

        public IndexedCollectionChangedEventArgs(object sender, EventArgs eventArgs)
        {
            this.sender = sender;
            this.eventArgs = eventArgs;
        }

        public object OriginalSender
        {
            get { return sender; }
        }

        public EventArgs OriginalEventArgs
        {
            get { return eventArgs; }
        }

    }

}

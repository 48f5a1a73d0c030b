using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageWorkBench.Util
{
    /// <summary>
    /// Process-wide singleton relaying the workbench's dialog requests from the view models to the
    /// plug-in's dialog handler (same design as MyPortfolio.Interface.Utility.Mediator, with the
    /// workbench's own messages); callbacks are held strongly and are never removed.
    /// </summary>
    public sealed class Mediator
    {
        static readonly Mediator instance = new Mediator();

        Dictionary<ViewModelMessages, List<Action<object>>> internalList = new Dictionary<ViewModelMessages, List<Action<object>>>();

        Mediator() { }

        public static Mediator Instance { get { return instance; } }

        /// <summary>
        /// Registers the given delegate to the given message; a delegate already registered for the
        /// message is not added twice.
        /// </summary>
        public void Register(Action<object> callback, ViewModelMessages message)
        {
            if (!internalList.ContainsKey(message))
            {
                internalList[message] = new List<Action<object>>();
            }
            if (!internalList[message].Contains(callback))
            {
                internalList[message].Add(callback);
            }
        }

        /// <summary>
        /// Callbacks run synchronously in registration order; a message with no registrations does
        /// nothing.
        /// </summary>
        public void NotifyColleagues(ViewModelMessages message, object args)
        {
            if (internalList.ContainsKey(message))
            {
                foreach (Action<object> callback in internalList[message])
                {
                    callback(args);
                }
            }
        }
    }
}

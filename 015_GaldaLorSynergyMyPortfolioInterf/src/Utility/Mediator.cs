/*
 * Process-wide singleton that connects view models through ViewModelMessages values. Register
 * stores a callback under a message at most once, and NotifyColleagues calls that message's
 * callbacks in the order they were registered, passing them the given argument.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility {

    public sealed class Mediator {
        static readonly Mediator instance = new Mediator();

        /// <summary>
        /// Each message's list is created the first time a callback is registered for that message.
        /// </summary>
        Dictionary<ViewModelMessages, List<Action<object>>> internalList = new Dictionary<ViewModelMessages, List<Action<object>>>();

         /// <summary>
         /// The private constructor leaves the static instance as the only Mediator.
         /// </summary>
         Mediator() { }

        public static Mediator Instance => instance;

        /// <summary>
        /// Registers the given delegate to the given message.
        /// In case the delegate is already registered, the function does nothing.
        /// </summary>
        public void Register(Action<object> callback, ViewModelMessages message) {
            AddValueToInternalList(message, callback);
        }


        /// <summary>
        /// Does nothing for a message that has no callbacks; otherwise each callback runs
        /// synchronously on the caller's thread.
        /// </summary>
        public void NotifyColleagues(ViewModelMessages message, object args) {
            if (internalList.ContainsKey(message)) {
                foreach (Action<object> callback in internalList[message]) {
                    callback(args);
                }
            }
        }

        void AddValueToInternalList(ViewModelMessages message, Action<object> callback) {
            if (!internalList.ContainsKey(message)) {
                internalList[message] = new List<Action<object>>();
            }
            // Contains uses delegate equality, so the same method on the same target is kept only
            // once per message.
            if (!internalList[message].Contains(callback)) {
                internalList[message].Add(callback);
            }
        }
    }
}

using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Collector of information about message targets.
    /// </summary>
    /// <remarks>
    /// Provides a 2-state trigger that procedure where the calculation of one or more informational Messages
    /// used a particular collection of MessageTargets.
    /// Upon construction, inactive.  After calling Arm(), message targets queried during evaluation are recorded,
    /// and when the first invalidated target is found, the Trip method is called and the Tripped property becomes
    /// true (with the Armed property becoming false).  At this point the informational messages are invalid and can be removed.
    /// </remarks>
    [AutoNotifyPropertyChanged]
    public class TripWire
    {
        /// <summary>
        /// Records the targets read through GetValueAndWire; these are what the invalidator
        /// watches.
        /// </summary>
        private readonly MessageTargetCollector targets;
        private Action callback; // if provided will be called by Trip method after tripped and after notification of state change
        private WatchingMessageInvalidator invalidator;

        /// <summary>
        /// The aspect setup has to run before any property changes so Armed and Tripped raise
        /// notifications.
        /// </summary>
        public TripWire()
        {
            this.targets = new MessageTargetCollector();
        }

        public bool Armed { get; private set; }

        public bool Tripped { get; private set; }

        /// <summary>
        /// Re-arming replaces the callback and the watcher; recorded targets are kept, not cleared.
        /// </summary>
        public void Arm(Action callback = null)
        {
            Armed = true;
            Tripped = false;
            this.callback = callback;
            invalidator = WatchingMessageInvalidator.WatchAndRequestKill(Trip, targets);
        }

        /// <summary>
        /// State is set before the callback, so the callback already sees Tripped true and Armed
        /// false.
        /// </summary>
        private void Trip()
        {
            Armed = false;
            Tripped = true;
            // Releases the watcher; the wire stays tripped until Arm is called again.
            invalidator = null;
            if (callback != null)
            {
                callback();
            }
        }

        /// <summary>
        /// identical to expr((TPart)target) -- except that "target" derived object passed here will be recorded.
        /// Result of call notes value of the MessageTarget corresponding to the last operand -- target property. 
        /// </summary>
        /// <typeparam name="TPart">class/interface of the target for duck typing</typeparam>
        /// <typeparam name="TReturn">type of the expression result</typeparam>
        /// <param name="from">target to be added to list of target to be watch for invalidation of the statement.</param>
        /// <param name="expr">expression see "identical to..." above</param>
        /// <returns>same/similar to that of expr((TPart)target)</returns>
        public TReturn GetValueAndWire<TPart, TReturn>(TPart from, Expression<Func<TPart, TReturn>> expr)
        {
            return targets.GetValue(from, expr);
        }
    }
}

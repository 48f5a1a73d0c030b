/*
 * Covers two UI utilities. UndoGroupWrapper nests inside an undo tracker, and only the outermost
 * wrapper's description and close count. ActionTimer gets its timer from the static
 * TimerFactory.Current. The test swaps in a factory that makes a ManualTimer, which counts Stop
 * calls, tracks Running, and fires its tick only when asked.
 */
using System;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    public class UILibraryTests
    {
        [Fact]
        public void ANestedUndoGroupWrapperJoinsTheOuterGroupAndOnlyTheOuterOneClosesIt()
        {
            var undo = new ProvidesPropertyChangeUndoForSimpleModel();
            // Tracking is started before any group is opened.
            undo.StartTracking();

            // The format "paste {0}" with "aggregate" produces the "paste aggregate" description
            // asserted below.
            using (new UndoGroupWrapper(undo, "paste {0}", "aggregate"))
            {
                using (new UndoGroupWrapper(undo, "paste volume"))
                {
                    Assert.True(undo.IsInsideUndoGroup);
                }
                Assert.True(undo.IsInsideUndoGroup);
                // The inner "paste volume" description does not replace the outer one, and the
                // group stays open until the outer wrapper is disposed.
                Assert.Equal("paste aggregate", undo.DescriptionOfMostRecentChange);
            }
            Assert.False(undo.IsInsideUndoGroup);
        }

        [Fact]
        public void AnActionTimerRestartsOnEveryStartAndRunsItsActionOncePerTick()
        {
            var factory = new ManualTimerFactory();
            var previous = TimerFactory.Current;
            // TimerFactory.Current is static, so it is replaced here and put back in the finally
            // block, keeping other tests from getting the manual factory.
            TimerFactory.Current = factory;
            try
            {
                var runs = 0;
                var timer = new ActionTimer(250, () => runs++);
                // The ActionTimer constructor already called MakeTimer and set a 250 ms interval.
                Assert.Equal(TimeSpan.FromMilliseconds(250), factory.Timer.Interval);

                timer.Start();
                timer.Start();
                // Each Start calls Stop first, so two starts record two stops and leave the timer
                // running.
                Assert.Equal(2, factory.Timer.Stops);
                Assert.True(factory.Timer.Running);

                factory.Timer.Fire();
                Assert.Equal(1, runs);
                // On one tick the action runs once and the timer is stopped again, so it waits for
                // the next Start.
                Assert.False(factory.Timer.Running);
            }
            finally
            {
                TimerFactory.Current = previous;
            }
        }

        private class ManualTimerFactory : TimerFactory
        {
            public ManualTimer Timer { get; private set; }

            public override Timer MakeTimer()
            {
                return Timer = new ManualTimer();
            }
        }

        private class ManualTimer : Timer
        {
            private EventHandler tick;

            public int Stops { get; private set; }

            public bool Running { get; private set; }

            public override TimeSpan Interval { get; set; }

            protected override void AddTickHandler(EventHandler value) { tick += value; }

            protected override void RemoveTickHandler(EventHandler value) { tick -= value; }

            public override void Stop() { Stops++; Running = false; }

            public override void Start() { Running = true; }

            /// <summary>
            /// Invokes whatever handlers ActionTimer registered through AddTickHandler.
            /// </summary>
            public void Fire() { tick(this, EventArgs.Empty); }
        }
    }
}

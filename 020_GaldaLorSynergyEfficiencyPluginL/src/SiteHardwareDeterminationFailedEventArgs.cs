/*
 * Carries the failure raised by the engine's SiteHardwareDeterminationFailed event.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class SiteHardwareDeterminationFailedEventArgs : EventArgs
    {
        public SiteHardwareDeterminationFailedEventArgs(SiteHardwareDeterminationException exception)
        {
            Exception = exception;
        }

        public SiteHardwareDeterminationException Exception { get; private set; }
    }
}

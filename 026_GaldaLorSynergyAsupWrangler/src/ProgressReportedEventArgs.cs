/*
 * Carries a progress message, a position within a minimum-to-maximum range and the partial results
 * gathered so far to handlers of a progress event.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public class ProgressReportedEventArgs : EventArgs
    {
        public ProgressReportedEventArgs(string message, int minimum, int value, int maximum, AsupSearchResults partialResults)
        {
            Message = message;
            Minimum = minimum;
            Value = value;
            Maximum = maximum;
            PartialResults = partialResults;
        }

        /// <summary>
        /// Leaves all fields at their defaults (zeros and nulls) so they can be set one by one
        /// afterwards.
        /// </summary>
        public ProgressReportedEventArgs()
        {
        }

        public int Minimum { get; set; }
        public int Value { get; set; }
        public int Maximum { get; set; }
        public string Message { get; set; }
        public AsupSearchResults PartialResults { get; set; }
    }
}

/*
 * Carries a completion message and the loaded search results to handlers of a load-completed
 * event.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public class LoadCompletedEventArgs : EventArgs
    {
        public LoadCompletedEventArgs(string message, AsupSearchResults loadResults)
        {
            Message = message;
            LoadResults = loadResults;
        }
        
        public string Message { get; private set; }
        public AsupSearchResults LoadResults { get; private set; }
    }
}

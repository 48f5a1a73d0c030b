using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// Tells the wizard whether an ASUP is selected in the search results, and which.
    /// </summary>
    public class SelectionAvailableEventArgs : EventArgs
    {
        public SelectionAvailableEventArgs(AsupSearchResults.FoundAsupRow selectedAsup)
        {
            SelectedAsup = selectedAsup;
        }

        public AsupSearchResults.FoundAsupRow SelectedAsup { get; private set; }

        public bool Available
        {
            get { return SelectedAsup != null; }
        }
    }
}

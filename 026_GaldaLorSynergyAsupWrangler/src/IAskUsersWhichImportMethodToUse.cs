using System;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// Obtains user instructions about which import method to use: from a specified repository, from a set of
    /// discrete files on disk, or by connecting to an ASUP-enabled system and having it send its own ASUPs.
    /// </summary>
    public interface IAskUsersWhichImportMethodToUse
    {
        /// <summary>
        /// Flags the view reads to decide button state; setting them raises no event.
        /// </summary>
        bool SearchButtonShouldBeEnabled { get; set; }
        bool CancelButtonShouldBePresent { get; set; }

        /// <summary>
        /// Subscribers must handle both events, since each click produces exactly one of them.
        /// </summary>
        event EventHandler<EventArgs> CancelRequested;
        event EventHandler<ImportMethodChosenEventArgs> ImportMethodChosen;
    }

}

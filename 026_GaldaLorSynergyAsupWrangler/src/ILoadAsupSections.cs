/*
 * Loads the sections of one found ASUP row under the given filter options and reports progress and
 * completion through events; it also exposes Cancel and a CancellationPending flag.
 */
using System;
using GaldaLor.Synergy.Asup.Fetch;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface ILoadAsupSections
    {
        void Load(AsupSearchResults.FoundAsupRow asup, AsupSectionFilterOptions filterOptions);
        event EventHandler<ProgressReportedEventArgs> ProgressReported;
        event EventHandler<LoadCompletedEventArgs> LoadCompleted;
        void Cancel();
        bool CancellationPending { get; }
    }
}

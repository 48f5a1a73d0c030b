/*
 * Builds a fresh result set on each call. It records the query, merges the system finder's hits,
 * then imports each found system's ASUPs without duplicates and moves its LastSeen to the newest
 * ASUP date. Cancel is polled after each system hit and before each system's ASUP listing, so a
 * cancel returns whatever has been gathered so far.
 */
using System;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// Runs one repository search on the worker thread: finds the systems that match the query,
    /// then lists each system's ASUPs (weekly ones only, unless switched off), reporting progress
    /// with the results found so far and stopping between steps once cancel is wanted.
    /// </summary>
    public class CoordinatesOverallAsupSearchProcess
    {
        public CoordinatesOverallAsupSearchProcess()
        {
            ShowOnlyWeeklyAsups = true;
            SystemFinder = new FindsSystemsUsingRestApi(new FttpAsupSearchResult());
            AsupFinder = new FindsAsupsBelongingToSystemUsingRestApi();
        }

        public event EventHandler<ProgressReportedEventArgs> ProgressReported;

        /// <remarks>Set on the UI thread and read on the worker thread.</remarks>
        public bool ShowOnlyWeeklyAsups { get; set; }

        public IFindSystems SystemFinder { get; set; }

        public IFindAsupsBelongingToSystems AsupFinder { get; set; }

        public AsupSearchResults SearchForSystemAndAsups(string query, string querytype, CancelWantedDelegate isCanceled)
        {
            var results = new AsupSearchResults();
            // The query is recorded first so it shows in the history even when no system matches.
            results.SearchQuery.FindOrCreateSearchQueryRow(query);

            // These assignments replace the finder's callbacks, so a finder reused across searches
            // reports to the latest caller.
            SystemFinder.TellsMeWhetherToCancel = () => isCanceled();
            SystemFinder.Messenger = message => ReportProgress(message, 0, null);
            foreach (var filerDetails in SystemFinder.Search(query, querytype ?? string.Empty))
            {
                UpdateAsupSearchResults.GivenFilerDetails(results, query, filerDetails);
                // Cancelling during the system search skips the ASUP listing entirely.
                if (isCanceled())
                    return results;
            }

            // The systems are copied once into a list, and its count becomes the progress maximum.
            var systems = results.FoundSystem.ToList();
            for (int i = 0; i < systems.Count; i++)
            {
                if (isCanceled())
                    break;

                var system = systems[i];
                // With three systems, progress goes to 0 of 3 before the first listing and 1 of 3
                // after it, and so on up to 3 of 3. Messages from the system finder use value 0 of
                // the default 10.
                ReportProgress(string.Format("Listing ASUPs of {0} ({1}/{2})...", system.HostName, i + 1, systems.Count), i, null, systems.Count);
                Func<AsupSearchResults.FoundAsupRow, bool> filter = null;
                // The flag is read once per system, so a change made on the UI thread mid-search
                // applies from the next system on. The match is ordinal and case-sensitive, and an
                // ASUP with a null subject is excluded.
                if (ShowOnlyWeeklyAsups)
                    filter = asup => asup.Subject != null && asup.Subject.Contains("WEEKLY");

                foreach (var asup in AsupFinder.FindAsupsByAsupSystemId(system.SYSTEM_ID, system.SerialNumber, filter))
                {
                    if (results.FoundAsup.FindByAsupIdentifier(asup.AsupIdentifier) == null)
                        results.FoundAsup.ImportRow(asup);
                    // LastSeen only moves forward, to the newest ASUP date seen.
                    if (system.IsLastSeenNull() || system.LastSeen < asup.Date)
                        system.LastSeen = asup.Date;
                }
                // A copy is sent so the receiver holds a snapshot that the worker thread does not
                // change further.
                ReportProgress(string.Format("Listed ASUPs of {0}.", system.HostName), i + 1, (AsupSearchResults)results.Copy(), systems.Count);
            }

            return results;
        }

        private void ReportProgress(string message, int value, AsupSearchResults partialResults, int maximum = 10)
        {
            var handler = ProgressReported;
            if (handler != null)
                handler(this, new ProgressReportedEventArgs(message, 0, value, maximum, partialResults));
        }
    }
}

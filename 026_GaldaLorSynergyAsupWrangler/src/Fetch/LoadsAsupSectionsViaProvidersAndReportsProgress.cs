/*
 * Works in two passes: plan, then load. In the plan, each provider's distinct section names start
 * as wanted, the filter options revise them, and the wanted pairs are queued provider by provider.
 * The load then reads each queued section through the provider's indexer, which fetches and keeps
 * it, and raises one progress event per section on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Wrangler;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Loads the wanted sections of every configured provider, one after another, reporting
    /// progress after each section and stopping between sections once asked to cancel.
    /// </summary>
    public class LoadsAsupSectionsViaProvidersAndReportsProgress : WantsToKnowWhetherToCancel
    {
        public class FetchedAsupSectionDetail
        {
            public ProvidesAsupSectionContent Provider { get; set; }
            public string Section { get; set; }
            public string Content { get; set; }
        }

        public class ProgressEventArgs : EventArgs
        {
            public int ExpectedNumberOfSections { get; set; }
            public int NumberOfSectionsLoaded { get; set; }
            public FetchedAsupSectionDetail RecentlyLoadedSection { get; set; }
        }

        private readonly List<ProvidesAsupSectionContent> providers = new List<ProvidesAsupSectionContent>();

        public event EventHandler<ProgressEventArgs> ProgressReported;

        public void AddConfiguredProvider(ProvidesAsupSectionContent provider)
        {
            providers.Add(provider);
        }

        public IEnumerable<FetchedAsupSectionDetail> Load(AsupSectionFilterOptions filterOptions)
        {
            var plan = new List<KeyValuePair<ProvidesAsupSectionContent, string>>();
            foreach (var provider in providers)
            {
                // Reading Keys may already fetch data. A repository provider, for example,
                // downloads its ASUP here, before any progress is reported.
                var wantage = provider.Keys.Distinct().ToDictionary(k => k, k => true);
                DeterminesWhichAsupSectionsToLoad.ReviseSectionWantageBySectionLoadOptions(filterOptions, wantage);
                plan.AddRange(wantage.Where(w => w.Value).Select(w => new KeyValuePair<ProvidesAsupSectionContent, string>(provider, w.Key)));
            }

            var loaded = new List<FetchedAsupSectionDetail>();
            foreach (var step in plan)
            {
                // Cancel is checked before each section, so a cancel returns the sections already
                // loaded, and the reported count stays below the planned total.
                if (WeShouldCancel())
                    break;

                // A provider exception is not caught here, so it ends Load without returning the
                // sections already read.
                var detail = new FetchedAsupSectionDetail { Provider = step.Key, Section = step.Value, Content = step.Key[step.Value] };
                loaded.Add(detail);
                // The total is fixed by the plan. With three wanted sections from one provider and
                // two from another, the events report 1 of 5 up to 5 of 5.
                OnProgressReported(new ProgressEventArgs
                {
                    ExpectedNumberOfSections = plan.Count,
                    NumberOfSectionsLoaded = loaded.Count,
                    RecentlyLoadedSection = detail
                });
            }
            return loaded;
        }

        protected virtual void OnProgressReported(ProgressEventArgs e)
        {
            var handler = ProgressReported;
            if (handler != null)
                handler(this, e);
        }
    }
}

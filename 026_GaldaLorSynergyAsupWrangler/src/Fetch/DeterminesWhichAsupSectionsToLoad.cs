/*
 * Sets the flags in place. None marks every section wanted, SkipEventLogDetail clears the
 * event-log sections not named in SpecifiedSections, and SkipAllButSpecified clears every unnamed
 * section. Any other option leaves the flags as passed in.
 */
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Applies the filter options to a map of section name to "still wanted".
    /// </summary>
    public static class DeterminesWhichAsupSectionsToLoad
    {
        public static void ReviseSectionWantageBySectionLoadOptions(AsupSectionFilterOptions filterOptions, Dictionary<string, bool> sectionWantage)
        {
            // Null options or a null list count as nothing specified. The list is built once
            // because Contains is called repeatedly.
            var specified = filterOptions == null || filterOptions.SpecifiedSections == null
                ? new List<string>()
                : filterOptions.SpecifiedSections.ToList();
            var skip = filterOptions == null ? SectionSkipOptions.None : filterOptions.SkipOptions;

            // The keys are copied first because assigning values while enumerating the live key
            // collection can throw.
            foreach (var name in sectionWantage.Keys.ToList())
            {
                switch (skip)
                {
                    case SectionSkipOptions.None:
                        sectionWantage[name] = true;
                        break;
                    case SectionSkipOptions.SkipEventLogDetail:
                        // Matching against SpecifiedSections is exact and case-sensitive, while
                        // IsEventLogDetail ignores case. For example, "ems-log-file" is still
                        // skipped when only "EMS-LOG-FILE" is specified. These cases only clear
                        // flags, so a section that arrives false stays false.
                        if (IsEventLogDetail(name) && !specified.Contains(name))
                            sectionWantage[name] = false;
                        break;
                    case SectionSkipOptions.SkipAllButSpecified:
                        if (!specified.Contains(name))
                            sectionWantage[name] = false;
                        break;
                }
            }
        }

        /// <summary>
        /// The event log sections (EMS-LOG-FILE, EVENT-LOG..., MESSAGES), by far the largest and
        /// not read by the parsers.
        /// </summary>
        public static bool IsEventLogDetail(string section)
        {
            // A null name throws here. Because this is a prefix test, a name like "MESSAGES-OLD"
            // also counts as event-log detail.
            var name = section.ToUpperInvariant();
            return name.StartsWith("EMS") || name.StartsWith("EVENT") || name.StartsWith("MESSAGES");
        }
    }
}

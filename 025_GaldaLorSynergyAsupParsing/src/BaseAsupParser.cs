/*
 * Provides the shared parsing state that a concrete ASUP parser builds on: data manager, current
 * ASUP, messenger, and a per-ASUP copy of the non-empty sections. A derived Parse must call
 * ScrapeAsupToSectionContent first, because every other helper reads that copy and it is null
 * until then. ParseSection creates a section parser by reflection, passing this parser and the
 * section text, and calls Parse through either ParsesAsupSections or ParseAsupSectionsToSM,
 * depending on the type given to the constructor. Helpers also build and read key:value asup_info
 * text and raise failures for unusable content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public abstract class BaseAsupParser
    {
        /// <summary>
        /// Replaced on each scrape, so sections from an earlier ASUP do not carry over.
        /// </summary>
        private Dictionary<string, string> sectionContentForThisAsup;
        /// <summary>
        /// Decides which section-parser base type ParseSection casts to.
        /// </summary>
        private Type asupParserType;

        public BaseAsupParser(DM dataManager, Type parserType)
        {
            DataManager = dataManager;
            asupParserType = parserType;
        }

        /// <summary>
        /// Returns the field itself, so callers see the live dictionary rather than a copy.
        /// </summary>
        public Dictionary<string, string> SectionsContentForThisAsup
        {
            get { return sectionContentForThisAsup; }
        }

        public abstract void Parse(AsupContents asup);

        public DM DataManager { get; protected set; }

        public AsupContents CurrentAsup { get; protected set; }

        public AsupParsingMessenger Messenger { get; protected set; }


        /// <summary>
        /// Retrieve potential ID and variables from this string format
        ///    field1 : value1
        ///    field2 : value2
        /// </summary>
        /// <param name="asupInfo">asup_info when part of ASUP or build synthentic one from other sections</param>
        /// <returns>Dictionary{string, string}</returns>
        public Dictionary<string, string> ExtractAsupDetailsFromAsupInfoContent(string asupInfo)
        {
            var data = new Dictionary<string, string>();
            // Splitting on '\r' and '\n' separately leaves empty entries between CRLF pairs; these
            // are dropped because they do not split into two parts.
            string[] parts = asupInfo.Split(new[] { '\r', '\n' });
            foreach (var nextLine in parts)
            {
                // Example: "sys_model:M1" gives key "sys_model" and value "M1". A line with no
                // colon or with more than one colon, such as a value holding a time, is skipped,
                // and a repeated key keeps its last value.
                string[] splitLine = nextLine.Trim().Split(':');
                if (splitLine.Length == 2)
                    data[splitLine[0]] = splitLine[1];
            }
            return data;
        }

        protected string FindOrBuildAsupInfoContent()
        {
            // A real asup_info section wins; otherwise one is synthesized.
            if (sectionContentForThisAsup.ContainsKey("asup_info")) return sectionContentForThisAsup["asup_info"];
            return BuildAsupInfoFromSYSCONFIG_AContent();
        }

        public string BuildAsupInfoFromSYSCONFIG_AContent()
        {
            // The dictionary indexer throws KeyNotFoundException when SYSCONFIG-A is absent or was
            // empty and therefore dropped.
            var sysconfigA = sectionContentForThisAsup["SYSCONFIG-A"];
            if (sysconfigA.IndexOf("This system has been taken over") >= 0)
            {
                throw Messenger.MakeRefusalException("Cannot parse asups from systems in cluster takeover.");
            }
            var builder = new BuildsSyntheticAsupInfoSection(sysconfigA);
            return builder.AsupInfo;
        }

        protected void ScrapeAsupToSectionContent(AsupContents asup)
        {
            sectionContentForThisAsup = new Dictionary<string, string>();

            // Null or empty sections are dropped, so a later ContainsKey also means the section
            // has text.
            foreach (var nextEntry in asup.SectionContents)
            {
                if (!String.IsNullOrEmpty(nextEntry.Value))
                    sectionContentForThisAsup[nextEntry.Key] = nextEntry.Value;
            }
        }

        protected void ThrowFailureIfWrappedContentDetected()
        {
            // Thrown directly rather than through the messenger, so the message carries no ASUP
            // identification prefix.
            if (new DetermineWrappedContent(sectionContentForThisAsup).IsExist)
                throw new ParsingFailureException(
                    "The Asup data contains the wrapped lines: Switch to HTTPS delivery or some email mechanism that doesn't wrap lines or use GaldaLor Data Collector (available with GaldaLor Synergy) to extract the information directly from the system");

        }

        protected void ThrowFailureIfInvalidAsupContentDetected()
        {
            if (new DetermineInvalidAsupContent(sectionContentForThisAsup).IsExist)
                throw new ParsingFailureException(
                    "The Asup sections contains invalid data. Check the Asup content or download the Asup sections using My AutoSupport (https://support.vendor.example/myautosupport/home.html)");

        }

        protected void ParseSection(string section, Type parserType)
        {
            if (sectionContentForThisAsup.ContainsKey(section))
            {
                string content = sectionContentForThisAsup[section];
                // The parser type needs a constructor taking this parser and the content string;
                // otherwise Activator.CreateInstance throws.
                object parser = Activator.CreateInstance(parserType, new Object[] {this, content});
                if (asupParserType == typeof (ParsesAsupSections))
                {
                    (parser as ParsesAsupSections).Parse();
                }
                else
                {
                    (parser as ParseAsupSectionsToSM).Parse();
                }
            }
            else
            {
                // For sections beginning with these names, the warning is left to the paired check
                // below; any other absent section is reported by name.
                var asupSectionToCheck = new List<string> {"AGGR-STATUS", "VOL-STATUS", "SOFTWARE-LICENSES"};
                if (asupSectionToCheck.Where(s => section.StartsWith(s)).Count() > 0)
                {
                    AddWarningForMissingAsupSection(section, "AGGR-STATUS", "AGGR-STATUS-V");
                    AddWarningForMissingAsupSection(section, "VOL-STATUS", "VOL-STATUS-V");
                    
                    AddWarningForMissingAsupSection(section, "SOFTWARE-LICENSES", "SOFTWARE-LICENSES.xml");
                }
                else
                {
                    Messenger.AddWarning("{0} is missing.", section);
                }
            }
        }

        /// <summary>
        /// Example: for "AGGR-STATUS-V", a warning is added only when neither "AGGR-STATUS" nor
        /// "AGGR-STATUS-V" is present; if both are missing, each of the two ParseSection calls adds
        /// its own warning.
        /// </summary>
        private void AddWarningForMissingAsupSection(string sectionName, string sectionNameIn7Mode, string sectionNameInCMode)
        {
            if (sectionName.StartsWith(sectionNameIn7Mode) && !sectionContentForThisAsup.ContainsKey(sectionNameIn7Mode) && !sectionContentForThisAsup.ContainsKey(sectionNameInCMode))
            {
                Messenger.AddWarning("{0} is missing.", sectionName);
            }
        }
    }
}

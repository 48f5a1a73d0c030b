/*
 * Collects software licenses for the sending controller from text or XML content. The format is
 * chosen once in the constructor, by whether the content starts with "<license-list-info>". Both
 * handlers fill one dictionary keyed by software or service name. That dictionary is assigned to
 * SendingController.Licenses at the null line that ends the input.
 */
using System;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.SoftwareLicenses;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParsesSoftwareLicensesToSM : ParseAsupSectionsToSM
    {
        private OptionDictionary commaDelimitedLicenses;
        /// <summary>
        /// Set by a licensed tag and read by the next service tag, which links two separate lines
        /// in order.
        /// </summary>
        private bool islicensed = false;
        public ParsesSoftwareLicensesToSM(AsupToSMParser parser, string licenses)
            : base(parser, licenses)
        {
            if (licenses.StartsWith("<license-list-info>"))
                NextLineHandler = this.HandleAllLinesOfXMLFile;
            else
                NextLineHandler = this.HandleAllLinesOfTextFile;
        }

        private void HandleAllLinesOfTextFile(string line)
        {
            if (line == null)
            {
                // In text mode the dictionary only exists once some line has matched, so with no
                // matches Licenses is left untouched.
                if (null != commaDelimitedLicenses)
                    SendingController.Licenses = commaDelimitedLicenses;

                return;
            }

            ExtractLicenseInfo(line);
        }

        private void ExtractLicenseInfo(string line)
        {
            var match = LookForLicenseInfo.Match(line);
            if(!match.Success)
                return;

            InitializeCommaDelimitedDictionaryIfNull();

            string software = match.Groups["software"].Value.Trim();
            string license = match.Groups["license"].Value.Trim();
            // If a software name repeats, the last license for it is kept.
            commaDelimitedLicenses[software] = license;
        }

        private void HandleAllLinesOfXMLFile(string line)
        {
            if (line == null)
            {
                if (null != commaDelimitedLicenses)
                    SendingController.Licenses = commaDelimitedLicenses;

                return;
            }

            // XML mode creates the dictionary on every line, so Licenses is replaced even when no
            // service was licensed.
            InitializeCommaDelimitedDictionaryIfNull();
            this.ExtractLicenseInfoFromXMLTag(line);
        }

        private void ExtractLicenseInfoFromXMLTag(string line)
        {
            var matcher = LookForIsLicensesXMLTag.Match(line);
            if (matcher.Success)
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
                // FormatException on other text.
                islicensed = Convert.ToBoolean(matcher.Groups["licensed"].Value);
                return;
            }

            // A service tag is recorded only after a true licensed tag. The flag then resets, so
            // one licensed tag covers a single service, and service tags after a false tag are
            // skipped.
            if (islicensed)
            {
                var serviceMatch = LookForServiceXMLTag.Match(line);
                if (serviceMatch.Success)
                {
                    islicensed = false;
                    string service = serviceMatch.Groups["service"].Value;
                    // Every licensed service gets this same fixed value rather than a key taken
                    // from the content.
                    commaDelimitedLicenses[service] = "XXXXXXX";
                }
            }
        }

          private void InitializeCommaDelimitedDictionaryIfNull()
        {
            if(commaDelimitedLicenses == null)
                commaDelimitedLicenses = new OptionDictionary();
        }
    }
}

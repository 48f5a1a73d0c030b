/*
 * Collects controller options as name/value pairs from matching lines. At the null line that ends
 * the input, it replaces the sending controller's Options with the collected set, even when that
 * set is empty.
 */
using System.Text.RegularExpressions;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.Options;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParsesOptionsToSM : ParseAsupSectionsToSM
    {
        private OptionDictionary controllerOptions = new OptionDictionary();

        public ParsesOptionsToSM(AsupToSMParser parser, string options)
            : base(parser, options)
        {
            NextLineHandler = HandleAllLines;
        }

        // internal for testing purpose
        internal void HandleAllLines(string line)
        {
            if (line == null)
            {
                this.HandleEndOfFile();
                return;
            }

            Match optionsMatcher = OptionsMatcher.Match(line);
            if (!optionsMatcher.Success)
                return;

            string optionName = optionsMatcher.Groups["option"].ToString().Trim();
            string optionValue = optionsMatcher.Groups["value"].ToString().Trim();
            // Values that start with "(" are stored as empty.
            optionValue = optionValue.StartsWith("(") ? string.Empty : optionValue;

            // The first value seen for a name is kept, and later duplicates are ignored.
            if(!controllerOptions.ContainsKey(optionName))
                 controllerOptions.Add(optionName, optionValue);
        }

        private void HandleEndOfFile()
        {
            SendingController.Options = controllerOptions;
        }
    }
}

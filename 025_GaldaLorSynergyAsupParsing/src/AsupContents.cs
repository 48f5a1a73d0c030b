/*
 * Holds one ASUP's identifier and a map from section name to section text, which BaseAsupParser
 * copies before parsing.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class AsupContents
    {
        public AsupContents(string asupIdentifier)
        {
            AsupIdentifier = asupIdentifier;
            SectionContents = new Dictionary<string, string>();
        }

        public string AsupIdentifier { get; set; }

        public Dictionary<String, String> SectionContents { get; private set; }
    }

}

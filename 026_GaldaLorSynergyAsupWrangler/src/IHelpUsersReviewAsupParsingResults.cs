/*
 * Holds parsing messages and ASUP details as settable sequences, and adds a Clear method for
 * resetting them.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface IHelpUsersReviewAsupParsingResults
    {
        IEnumerable<AsupParsingMessage> Messages { get; set; }
        IEnumerable<AsupDetails> AsupDetails { get; set; }
        void Clear();
    }
}

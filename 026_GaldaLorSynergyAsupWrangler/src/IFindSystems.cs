/*
 * Runs a query, optionally with a query type, and yields each hit as a string dictionary; it also
 * inherits a messenger and a cancel check.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface IFindSystems : IHaveASettableMessenger, IWantToKnowWhetherToCancel
    {
        IEnumerable<Dictionary<string, string>> Search(string query);
        IEnumerable<Dictionary<string, string>> Search(string query, string querytype);
    }
}

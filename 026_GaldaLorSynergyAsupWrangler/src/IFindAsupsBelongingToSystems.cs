/*
 * Looks up ASUPs by system id and serial number and returns a found-ASUP table; the second
 * overload also takes a per-row predicate.
 */
using System;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface IFindAsupsBelongingToSystems
    {
        AsupSearchResults.FoundAsupDataTable FindAsupsByAsupSystemId(string sys_id, string sys_serial_no);
        AsupSearchResults.FoundAsupDataTable FindAsupsByAsupSystemId(string sys_id, string sys_serial_no, Func<AsupSearchResults.FoundAsupRow,bool> filter);
    }
}

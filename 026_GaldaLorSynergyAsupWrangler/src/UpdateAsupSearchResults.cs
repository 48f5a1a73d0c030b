/*
 * Adds one filer, described by a string dictionary, to the FoundSystem table of a search result
 * and records the query that found it. GivenFilerDetails skips any filer whose SYSTEM_ID is
 * already present, then builds a new row. FillFoundSystemRowFromFilerDetails copies each field
 * from the dictionary into that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;
using System.Data;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public static class UpdateAsupSearchResults
    {
        public static void GivenFilerDetails(AsupSearchResults results, string query, Dictionary<string, string> filerDetails)
        {
            AsupSearchResults.FoundSystemDataTable foundSystems = results.FoundSystem;

            // The early return stops a second row from being built for a SYSTEM_ID that is already
            // listed.
            if (foundSystems.Where(sys => sys.SYSTEM_ID.Equals(filerDetails["SYSTEM_ID"])).Count() > 0)
                return;

            AsupSearchResults.FoundSystemRow filerRow = foundSystems.NewFoundSystemRow();
            filerRow.QueryString = query;
            FillFoundSystemRowFromFilerDetails(filerRow, filerDetails);
            // A duplicate caught by the table's own constraints is also skipped, and no error
            // reaches the caller.
            try
            {
                foundSystems.Rows.Add(filerRow);
            }
            catch (ConstraintException)
            {
                // filer already exists!
            }
        }

        private static void FillFoundSystemRowFromFilerDetails(AsupSearchResults.FoundSystemRow row, Dictionary<string, string> filer)
        {
            // Every key is required, because a missing key throws KeyNotFoundException before the
            // row is added.
            row.HostName = filer["HostName"];
            row.SerialNumber = filer["SerialNumber"];
            row.Domain = filer["Domain"];
            row.SYSTEM_ID = filer["SYSTEM_ID"];
            row.SYS_ID = filer["SYS_ID"];
            row.TopDomain = filer["TopDomain"];
            row.Model = filer["Model"];
            row.OS = filer["OS"];
            row.Client = filer["Client"];
            // bool.Parse accepts "true" or "false" in any case, such as "True", and throws
            // FormatException for any other text.
            row.Partner = bool.Parse(filer["Partner"]);
        }
    }
}

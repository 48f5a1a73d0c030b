/*
 * Reduces a typed AsupSearchResults data set to the rows that concern one found ASUP and its
 * partner. MakeIsolatedCopy deep-copies the whole data set and finds the matching row in the copy.
 * It then runs the three removal extensions on that row, so the caller's data set keeps all its
 * rows. Each removal reaches the shared copy through the row's Table.DataSet and deletes matching
 * rows anywhere in it.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;
using System.Data;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    public static class ThinsOutAsupSearchResults
    {
        public static void RemoveEmptyAsupSections(this AsupSearchResults.FoundAsupRow asup)
        {
            var table = asup.Table.DataSet as AsupSearchResults;
            // Snapshot the rows first, because deleting a newly added row takes it out of the
            // collection, which would break a live enumeration.
            var sections = table.AsupSection.Rows.Cast<AsupSearchResults.AsupSectionRow>().ToArray();
            foreach (var section in sections)
            {
                // This checks every section in the data set, not only the ones linked to this
                // ASUP.
                if (section.IsContentsNull())
                {
                    section.Delete();
                }
            }
        }

        public static void RemoveForeignAsups(this AsupSearchResults.FoundAsupRow asup)
        {
            var tables = asup.Table.DataSet as AsupSearchResults;

            var deleteAsups = tables.FoundAsup.Rows.Cast<AsupSearchResults.FoundAsupRow>()
                .Where(a => !a.AsupIdentifier.Equals(asup.AsupIdentifier));

            // When a partner ASUP is present, it is kept alongside this one.
            if (asup.PartnerAsup != null)
                deleteAsups = deleteAsups.Where(a => !a.AsupIdentifier.Equals(asup.PartnerAsup.AsupIdentifier));

            foreach (var deleteAsup in deleteAsups.ToArray())
            {
                deleteAsup.Delete();
            }
        }

        public static void RemoveForeignSystems(this AsupSearchResults.FoundAsupRow asup)
        {
            var tables = asup.Table.DataSet as AsupSearchResults;

            var deleteSystems = tables.FoundSystem.Rows.Cast<AsupSearchResults.FoundSystemRow>()
                .Where(f => !f.SYS_ID.Equals(asup.FoundSystemRow.SYS_ID));

            // Uses the same keep rule as RemoveForeignAsups, but matches on the SYS_ID of each
            // kept ASUP's system.
            if (asup.PartnerAsup != null)
                deleteSystems = deleteSystems.Where(f => !f.SYS_ID.Equals(asup.PartnerAsup.FoundSystemRow.SYS_ID));

            foreach (var deleteSystem in deleteSystems.ToArray())
            {
                deleteSystem.Delete();
            }
        }

        public static AsupSearchResults.FoundAsupRow MakeIsolatedCopy(AsupSearchResults.FoundAsupRow asup)
        {
            // The removals run on this copy, so the source data set is never changed.
            var copy = asup.MakeSafeCopy();

            RemoveEmptyAsupSections(copy);
            RemoveForeignAsups(copy);
            RemoveForeignSystems(copy);
            return copy;
        }

        private static AsupSearchResults.FoundAsupRow MakeSafeCopy(this AsupSearchResults.FoundAsupRow asup)
        {
            var copy = asup.Table.DataSet.Copy() as AsupSearchResults;
            // Single throws if the copy has no row with this identifier, or more than one.
            return copy.FoundAsup.Cast<AsupSearchResults.FoundAsupRow>()
                .Single(a => a.AsupIdentifier.Equals(asup.AsupIdentifier));
        }
    }
}

using System.Data;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// What the search and load steps add to the typed results: merging without duplicates, the
    /// query history, and an ASUP row's partner and its sections as parser input.
    /// </summary>
    public partial class AsupSearchResults
    {
        /// <summary>
        /// Copies every row of the other results whose key this one does not hold yet, parents
        /// first; rows already present are left as they are.
        /// </summary>
        public void ImportOtherResultsWithoutDuplication(AsupSearchResults other)
        {
            if (other == null || ReferenceEquals(other, this))
                return;

            foreach (SearchQueryRow row in other.SearchQuery.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
                if (SearchQuery.FindByQueryString(row.QueryString) == null)
                    SearchQuery.ImportRow(row);
            foreach (FoundSystemRow row in other.FoundSystem.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
                if (FoundSystem.FindBySYS_ID(row.SYS_ID) == null)
                    FoundSystem.ImportRow(row);
            foreach (FoundAsupRow row in other.FoundAsup.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
                if (FoundAsup.FindByAsupIdentifier(row.AsupIdentifier) == null)
                    FoundAsup.ImportRow(row);
            foreach (AsupSectionRow row in other.AsupSection.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted))
                if (AsupSection.FindBySectionIdentifier(row.SectionIdentifier) == null)
                    AsupSection.ImportRow(row);
        }

        public partial class SearchQueryDataTable
        {
            public SearchQueryRow FindOrCreateSearchQueryRow(string queryString)
            {
                var row = FindByQueryString(queryString);
                if (row == null)
                {
                    row = NewSearchQueryRow();
                    row.QueryString = queryString;
                    AddSearchQueryRow(row);
                }
                return row;
            }
        }

        public partial class FoundAsupRow
        {
            /// <summary>
            /// The ASUP of the HA partner named by MatchingPartnerAsupIdentifier, when these
            /// results hold it.
            /// </summary>
            public FoundAsupRow PartnerAsup
            {
                get
                {
                    if (string.IsNullOrEmpty(MatchingPartnerAsupIdentifier))
                        return null;
                    return ((AsupSearchResults)Table.DataSet).FoundAsup.FindByAsupIdentifier(MatchingPartnerAsupIdentifier);
                }
            }

            /// <summary>
            /// The ASUP's sections that hold text, ready for a parser.
            /// </summary>
            public AsupContents Contents
            {
                get
                {
                    var contents = new AsupContents(AsupIdentifier);
                    foreach (var section in GetAsupSectionRows().Where(s => !s.IsContentsNull()))
                        contents.SectionContents[section.Section] = section.Contents;
                    return contents;
                }
            }

            /// <summary>
            /// The text of one section of this ASUP (null when absent); setting it adds or
            /// replaces the section row.
            /// </summary>
            public new string this[string section]
            {
                get
                {
                    var row = FindSection(section);
                    return row == null ? null : row.Contents;
                }
                set
                {
                    var row = FindSection(section);
                    if (row == null)
                    {
                        var sections = ((AsupSearchResults)Table.DataSet).AsupSection;
                        row = sections.NewAsupSectionRow();
                        row.SectionIdentifier = string.Format("{0}:{1}", AsupIdentifier, section);
                        row.AsupIdentifier = AsupIdentifier;
                        row.Section = section;
                        row.Contents = value;
                        sections.AddAsupSectionRow(row);
                    }
                    else
                    {
                        row.Contents = value;
                    }
                }
            }

            private AsupSectionRow FindSection(string section)
            {
                return GetAsupSectionRows().FirstOrDefault(s => s.Section == section);
            }
        }
    }
}

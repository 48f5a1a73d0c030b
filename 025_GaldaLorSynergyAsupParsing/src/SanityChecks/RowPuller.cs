using System.Data;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    /// <summary>
    /// Renders one column of a row as "label: value" for sanity check messages, without tripping
    /// over a null column.
    /// </summary>
    public static class RowPuller
    {
        public static string PullRow(string label, DataRow row, string columnName)
        {
            if (row == null || !row.Table.Columns.Contains(columnName) || row.IsNull(columnName))
                return label + ": (none)";
            return label + ": " + row[columnName];
        }
    }
}

// Stand-in for Aspose.Cells.Cells, Range and Cell (Aspose.Cells): the values of one worksheet by
// zero-based row and column, with its hidden rows and columns.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Aspose.Cells
{
    public class Cells
    {
        internal readonly Dictionary<(int Row, int Column), object> Values = new Dictionary<(int Row, int Column), object>();
        internal readonly HashSet<int> HiddenRows = new HashSet<int>();
        internal readonly HashSet<int> HiddenColumns = new HashSet<int>();

        /// <summary>Zero-based index of the last row holding data, -1 on an empty sheet.</summary>
        public int MaxDataRow
        {
            get { return Values.Count == 0 ? -1 : Values.Keys.Max(k => k.Row); }
        }

        /// <summary>Zero-based index of the last column holding data, -1 on an empty sheet.</summary>
        public int MaxDataColumn
        {
            get { return Values.Count == 0 ? -1 : Values.Keys.Max(k => k.Column); }
        }

        public Cell this[int row, int column]
        {
            get { return new Cell(this, row, column); }
        }

        public Range CreateRange(string upperLeftCell, string lowerRightCell)
        {
            var first = ParseName(upperLeftCell);
            var last = ParseName(lowerRightCell);
            return new Range(this, first.Row, first.Column, last.Row - first.Row + 1);
        }

        public void HideRow(int row)
        {
            HiddenRows.Add(row);
        }

        public void HideColumn(int column)
        {
            HiddenColumns.Add(column);
        }

        /// <summary>
        /// Copies a block of cells into a table; with exportColumnName the block's first row gives
        /// the column names and the rows under it the data.
        /// </summary>
        public DataTable ExportDataTable(int firstRow, int firstColumn, int totalRows, int totalColumns, bool exportColumnName)
        {
            var table = new DataTable();
            for (int c = 0; c < totalColumns; c++)
            {
                object name = exportColumnName ? GetValue(firstRow, firstColumn + c) : null;
                table.Columns.Add(name != null ? name.ToString() : "Column" + (c + 1), typeof(object));
            }
            for (int r = exportColumnName ? 1 : 0; r < totalRows; r++)
            {
                DataRow row = table.NewRow();
                for (int c = 0; c < totalColumns; c++)
                {
                    row[c] = GetValue(firstRow + r, firstColumn + c) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        internal object GetValue(int row, int column)
        {
            object value;
            return Values.TryGetValue((row, column), out value) ? value : null;
        }

        /// <summary>Turns a cell name such as "B12" into zero-based row 11, column 1.</summary>
        internal static (int Row, int Column) ParseName(string cellName)
        {
            int column = 0, i = 0;
            for (; i < cellName.Length && char.IsLetter(cellName[i]); i++)
            {
                column = column * 26 + char.ToUpperInvariant(cellName[i]) - 'A' + 1;
            }
            return (int.Parse(cellName.Substring(i)) - 1, column - 1);
        }
    }

    public class Range
    {
        private readonly Cells cells;
        private readonly int firstRow;
        private readonly int firstColumn;

        internal Range(Cells cells, int firstRow, int firstColumn, int rowCount)
        {
            this.cells = cells;
            this.firstRow = firstRow;
            this.firstColumn = firstColumn;
            RowCount = rowCount;
        }

        public int RowCount { get; private set; }

        public Cell this[int rowOffset, int columnOffset]
        {
            get { return new Cell(cells, firstRow + rowOffset, firstColumn + columnOffset); }
        }
    }

    public class Cell
    {
        private readonly Cells cells;
        private readonly int column;

        internal Cell(Cells cells, int row, int column)
        {
            this.cells = cells;
            Row = row;
            this.column = column;
        }

        public int Row { get; private set; }

        public object Value
        {
            get { return cells.GetValue(Row, column); }
        }

        /// <summary>Stores a value; numbers are kept as double so the file holds them as numbers, null empties the cell.</summary>
        public void PutValue(object value)
        {
            if (value == null)
            {
                cells.Values.Remove((Row, column));
                return;
            }
            if (value is int || value is long || value is float || value is decimal || value is short)
            {
                value = System.Convert.ToDouble(value);
            }
            cells.Values[(Row, column)] = value;
        }
    }
}

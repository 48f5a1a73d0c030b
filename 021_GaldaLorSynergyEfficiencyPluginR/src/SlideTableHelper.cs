/*
 * Fills a table on a slide with rows of text, starting at the row whose first cell holds a
 * placeholder. The first data row overwrites the placeholder row, and each further row adds a
 * table row; rows that followed the placeholder move down below the data. Cell text replaces
 * the existing first portion's text, so that portion's formatting stays. Returns true at the
 * first table that takes the data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Slides;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    public static class SlideTableHelper {
        public static bool SetTableContents(this Slide slide, string placeholder, List<string[]> rows) {
            if (slide.Shapes != null) {
                foreach (var shape in slide.Shapes.Cast<Shape>()) {
                    if (shape is Table) {
                        if (((Table)shape).SetTableContents(placeholder, rows)) {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool SetTableContents(this Table table, string strPlaceholder, List<string[]> lstRows) {
            if (table != null) {
                int nPlaceholderRow = -1;
                for (int iRow = 0; iRow < table.RowsNumber; iRow++) {
                    Cell cell = table.GetCell(0, iRow);
                    // Only column 0 is searched, and the first matching row wins.
                    if (cell != null && cell.TextFrame != null && cell.TextFrame.Text.IndexOf(strPlaceholder) >= 0) {
                        nPlaceholderRow = iRow;
                        break;
                    }
                }
                if (nPlaceholderRow >= 0) {
                    // With the placeholder in row 1 and three data rows, rows 1, 2 and 3 are
                    // written and two rows are added. An empty list writes nothing yet still
                    // returns true.
                    for (int iData = 0; iData < lstRows.Count; iData++) {
                        string[] arrRowData = lstRows[iData];
                        // Values beyond the table's width are dropped, and short rows leave the
                        // remaining cells untouched.
                        var ncolumns = Math.Min(table.ColumnsNumber, arrRowData.Length);
                        if (iData > 0) {
                            table.AddRow();
                            // The row is added at the end: the rows below the one to fill (such as a
                            // totals row) move down one, and the row to fill is emptied.
                            for (int iMove = table.RowsNumber - 1; iMove >= iData + nPlaceholderRow; iMove--) {
                                for (int iCol = 0; iCol < table.ColumnsNumber; iCol++) {
                                    Cell cellTo = table.GetCell(iCol, iMove);
                                    Cell cellFrom = iMove > iData + nPlaceholderRow ? table.GetCell(iCol, iMove - 1) : null;
                                    if (cellTo != null && cellTo.TextFrame != null) {
                                        cellTo.TextFrame.Text = cellFrom != null && cellFrom.TextFrame != null ? cellFrom.TextFrame.Text : string.Empty;
                                    }
                                }
                            }
                        }
                        for (int iCol = 0; iCol < ncolumns; iCol++) {
                            Cell cell = table.GetCell(iCol, iData + nPlaceholderRow);
                            if (cell != null) {
                                cell.SetInnerText(arrRowData[iCol]);
                            }
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        public static void SetInnerText(this Cell cell, string value) {
            // A cell without a paragraph or portion is left as it is. Otherwise only the first
            // portion of the first paragraph changes, and other portions keep their text.
            if (cell.TextFrame == null || cell.TextFrame.Paragraphs == null || cell.TextFrame.Paragraphs.Count == 0 ||
                cell.TextFrame.Paragraphs[0].Portions == null || cell.TextFrame.Paragraphs[0].Portions.Count == 0) {
                return;
            }
            var p = cell.TextFrame.Paragraphs[0].Portions[0];
            p.Text = value;
        }
    }
}

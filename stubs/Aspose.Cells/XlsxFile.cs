// Part of the Aspose.Cells stand-in: reads and writes the workbook as an Office Open XML spreadsheet
// (.xlsx) with DocumentFormat.OpenXml, keeping sheet names and visibility, cell values, hidden rows
// and columns and the active sheet.
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using X = DocumentFormat.OpenXml.Spreadsheet;

namespace Aspose.Cells
{
    internal static class XlsxFile
    {
        internal static WorksheetCollection Read(Stream stream)
        {
            var result = new WorksheetCollection();
            using (var document = SpreadsheetDocument.Open(stream, false))
            {
                WorkbookPart book = document.WorkbookPart;
                var shared = book.SharedStringTablePart == null ? new string[0]
                    : book.SharedStringTablePart.SharedStringTable.Elements<X.SharedStringItem>().Select(item => item.InnerText).ToArray();
                foreach (X.Sheet sheet in book.Workbook.Sheets.Elements<X.Sheet>())
                {
                    var worksheet = new Worksheet(sheet.Name) { IsVisible = sheet.State == null || sheet.State.Value == X.SheetStateValues.Visible };
                    var part = (WorksheetPart)book.GetPartById(sheet.Id);
                    foreach (X.Column column in part.Worksheet.Descendants<X.Column>().Where(c => c.Hidden != null && c.Hidden.Value))
                    {
                        for (uint c = column.Min; c <= column.Max; c++)
                        {
                            worksheet.Cells.HiddenColumns.Add((int)c - 1);
                        }
                    }
                    foreach (X.Row row in part.Worksheet.Descendants<X.Row>())
                    {
                        if (row.Hidden != null && row.Hidden.Value)
                        {
                            worksheet.Cells.HiddenRows.Add((int)row.RowIndex.Value - 1);
                        }
                        foreach (X.Cell cell in row.Elements<X.Cell>().Where(c => c.CellValue != null || c.InlineString != null))
                        {
                            worksheet.Cells.Values[Cells.ParseName(cell.CellReference)] = ReadValue(cell, shared);
                        }
                    }
                    result.Sheets.Add(worksheet);
                }
                var view = book.Workbook.BookViews == null ? null : book.Workbook.BookViews.GetFirstChild<X.WorkbookView>();
                result.ActiveSheetIndex = view != null && view.ActiveTab != null ? (int)view.ActiveTab.Value : 0;
            }
            return result;
        }

        private static object ReadValue(X.Cell cell, string[] shared)
        {
            if (cell.InlineString != null)
            {
                return cell.InlineString.InnerText;
            }
            string text = cell.CellValue.Text;
            if (cell.DataType == null || cell.DataType.Value == X.CellValues.Number)
            {
                // Styles are not read, so a date cell comes back as its serial number as a double,
                // where Aspose.Cells would give a DateTime.
                return double.Parse(text, CultureInfo.InvariantCulture);
            }
            if (cell.DataType.Value == X.CellValues.SharedString)
            {
                return shared[int.Parse(text)];
            }
            if (cell.DataType.Value == X.CellValues.Boolean)
            {
                return text == "1";
            }
            return text;
        }

        internal static void Write(Workbook workbook, string fileName)
        {
            using (var document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart book = document.AddWorkbookPart();
                var sheets = new X.Sheets();
                book.Workbook = new X.Workbook(new X.BookViews(new X.WorkbookView { ActiveTab = (uint)workbook.Worksheets.ActiveSheetIndex }), sheets);
                uint sheetId = 1;
                foreach (Worksheet worksheet in workbook.Worksheets)
                {
                    var part = book.AddNewPart<WorksheetPart>();
                    var content = new X.Worksheet();
                    Cells cells = worksheet.Cells;
                    if (cells.HiddenColumns.Count > 0)
                    {
                        content.Append(new X.Columns(cells.HiddenColumns.OrderBy(c => c).Select(c =>
                            new X.Column { Min = (uint)c + 1, Max = (uint)c + 1, Hidden = true, Width = 9, CustomWidth = true })));
                    }
                    var data = new X.SheetData();
                    foreach (int r in cells.Values.Keys.Select(k => k.Row).Union(cells.HiddenRows).OrderBy(r => r))
                    {
                        var row = new X.Row { RowIndex = (uint)r + 1 };
                        if (cells.HiddenRows.Contains(r))
                        {
                            row.Hidden = true;
                        }
                        foreach (var key in cells.Values.Keys.Where(k => k.Row == r).OrderBy(k => k.Column))
                        {
                            row.Append(WriteValue(cells.Values[key], ColumnName(key.Column) + (r + 1)));
                        }
                        data.Append(row);
                    }
                    content.Append(data);
                    part.Worksheet = content;
                    var sheet = new X.Sheet { Name = worksheet.Name, SheetId = sheetId++, Id = book.GetIdOfPart(part) };
                    if (!worksheet.IsVisible)
                    {
                        sheet.State = X.SheetStateValues.Hidden;
                    }
                    sheets.Append(sheet);
                }
            }
        }

        private static X.Cell WriteValue(object value, string reference)
        {
            if (value is double)
            {
                return new X.Cell(new X.CellValue((double)value)) { CellReference = reference, DataType = X.CellValues.Number };
            }
            if (value is bool)
            {
                return new X.Cell(new X.CellValue((bool)value ? "1" : "0")) { CellReference = reference, DataType = X.CellValues.Boolean };
            }
            // A DateTime or any other value that is not a double or bool is written as inline text
            // from ToString(), so a date becomes a string in the file. Aspose.Cells stores a date
            // as a number with a date format.
            return new X.Cell(new X.InlineString(new X.Text(value.ToString()))) { CellReference = reference, DataType = X.CellValues.InlineString };
        }

        private static string ColumnName(int column)
        {
            string name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }
}

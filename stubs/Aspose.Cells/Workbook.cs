// Stand-in for Aspose.Cells.Workbook, WorksheetCollection, Worksheet and FileFormatType (Aspose.Cells):
// a workbook held in memory, opened from and saved to an Office Open XML spreadsheet (.xlsx) through
// DocumentFormat.OpenXml. Formatting is not kept and formulas are not evaluated: a cell holds the
// value last stored in the file.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Cells
{
    public enum FileFormatType
    {
        Xlsx
    }

    public class Workbook
    {
        public Workbook()
        {
            Worksheets = new WorksheetCollection();
            Worksheets.Sheets.Add(new Worksheet("Sheet1"));
        }

        public Workbook(string fileName) : this()
        {
            Open(fileName);
        }

        public WorksheetCollection Worksheets { get; private set; }

        public void Open(string fileName)
        {
            using (Stream stream = File.OpenRead(fileName))
            {
                Open(stream);
            }
        }

        public void Open(Stream stream)
        {
            Worksheets = XlsxFile.Read(stream);
        }

        /// <summary>The stand-in has no formula engine; cells keep the values read from the file.</summary>
        public void CalculateFormula(bool ignoreError)
        {
        }

        public void Save(string fileName)
        {
            Save(fileName, FileFormatType.Xlsx);
        }

        public void Save(string fileName, FileFormatType format)
        {
            XlsxFile.Write(this, fileName);
        }
    }

    public class WorksheetCollection : IEnumerable
    {
        internal readonly List<Worksheet> Sheets = new List<Worksheet>();

        public int Count
        {
            get { return Sheets.Count; }
        }

        public int ActiveSheetIndex { get; set; }

        public Worksheet this[int index]
        {
            get { return Sheets[index]; }
        }

        /// <summary>The sheet of that name, null if there is none.</summary>
        public Worksheet this[string sheetName]
        {
            get { return Sheets.Find(s => s.Name == sheetName); }
        }

        public IEnumerator GetEnumerator()
        {
            return Sheets.GetEnumerator();
        }
    }

    public class Worksheet
    {
        internal Worksheet(string name)
        {
            Name = name;
            IsVisible = true;
            Cells = new Cells();
        }

        public string Name { get; set; }

        public bool IsVisible { get; set; }

        public Cells Cells { get; private set; }
    }
}

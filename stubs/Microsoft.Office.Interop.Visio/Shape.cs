// Stand-in for Microsoft.Office.Interop.Visio's Shape, Cell and Characters: a shape keeps its
// ShapeSheet cells by name (formula text, and a number where the formula is a plain measure), its
// text, its sub-shapes and the shapes its connector ends are glued to.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Visio
{
    public class Shape
    {
        internal readonly Dictionary<string, Cell> CellTable = new Dictionary<string, Cell>();
        internal readonly List<Shape> SubShapes = new List<Shape>();
        internal string TextValue = string.Empty;

        internal Shape(Shape parent, Master master)
        {
            Parent = parent;
            Master = master;
            Cells = CellsU = new CellsByName(this);
            CellsSRC = new CellsBySRC(this);
        }

        internal Shape Parent { get; private set; }

        internal Master Master { get; private set; }

        public CellsByName Cells { get; private set; }

        public CellsByName CellsU { get; private set; }

        public CellsBySRC CellsSRC { get; private set; }

        public Cell this[string cellName]
        {
            get { return get_CellsU(cellName); }
        }

        public Cell get_Cells(string localeSpecificCellName)
        {
            return get_CellsU(localeSpecificCellName);
        }

        /// <summary>A cell by name; "Prop.X.Value" and "Prop.X" are the same cell.</summary>
        public Cell get_CellsU(string cellName)
        {
            string name = cellName.EndsWith(".Value", StringComparison.Ordinal) ? cellName.Substring(0, cellName.Length - 6) : cellName;
            Cell cell;
            if (!CellTable.TryGetValue(name, out cell))
            {
                CellTable[name] = cell = new Cell(this);
            }
            return cell;
        }

        /// <summary>A cell by section, row and cell index; the geometry cells share their named cell.</summary>
        public Cell get_CellsSRC(short section, short row, short column)
        {
            string name;
            return get_CellsU(NamedCells.TryGetValue((VisCellIndices)column, out name) ? name : section + "," + row + "," + column);
        }

        public Characters Characters
        {
            get { return new Characters(this); }
        }

        public string Text
        {
            get { return TextValue; }
            set { TextValue = value ?? string.Empty; }
        }

        public string FillStyle { get; set; }

        public string LineStyle { get; set; }

        public string TextStyle { get; set; }

        /// <summary>Drops a master or shape into this group shape, at a point measured from the group's lower left corner.</summary>
        public Shape Drop(object objectToDrop, double xPos, double yPos)
        {
            return Place(SubShapes, this, objectToDrop, xPos, yPos);
        }

        public void BringToFront()
        {
            List<Shape> owner = Parent != null ? Parent.SubShapes : null;
            if (owner != null && owner.Remove(this))
            {
                owner.Add(this);
            }
            ToFront = true;
        }

        internal bool ToFront { get; private set; }

        internal static Shape Place(List<Shape> owner, Shape parent, object objectToDrop, double x, double y)
        {
            var shape = new Shape(parent, objectToDrop as Master ?? (objectToDrop is Shape ? ((Shape)objectToDrop).Master : null));
            shape.SetResult("PinX", x);
            shape.SetResult("PinY", y);
            owner.Add(shape);
            return shape;
        }

        internal void SetResult(string cellName, double inches)
        {
            get_CellsU(cellName).FormulaU = inches.ToString(CultureInfo.InvariantCulture) + " in";
        }

        /// <summary>A cell's value in inches, or the fallback where the cell is unset or not a plain measure.</summary>
        internal double Measure(string cellName, double fallback)
        {
            Cell cell;
            double value = CellTable.TryGetValue(cellName, out cell) ? cell.Inches : double.NaN;
            return double.IsNaN(value) ? fallback : value;
        }

        private static readonly Dictionary<VisCellIndices, string> NamedCells = new Dictionary<VisCellIndices, string>
        {
            { VisCellIndices.visXFormWidth, "Width" },
            { VisCellIndices.vis1DBeginX, "BeginX" },
            { VisCellIndices.vis1DBeginY, "BeginY" },
            { VisCellIndices.vis1DEndX, "EndX" },
            { VisCellIndices.vis1DEndY, "EndY" },
            { VisCellIndices.visLineColor, "LineColor" },
            { VisCellIndices.visLineWeight, "LineWeight" },
        };
    }

    public class CellsByName
    {
        private readonly Shape shape;

        internal CellsByName(Shape shape)
        {
            this.shape = shape;
        }

        public Cell this[string cellName]
        {
            get { return shape.get_CellsU(cellName); }
        }
    }

    public class CellsBySRC
    {
        private readonly Shape shape;

        internal CellsBySRC(Shape shape)
        {
            this.shape = shape;
        }

        public Cell this[short section, short row, short column]
        {
            get { return shape.get_CellsSRC(section, row, column); }
        }
    }

    public class Cell
    {
        private static readonly Regex MeasureFormula = new Regex(@"^\s*(-?\d+(?:\.\d+)?)\s*(in|mm|cm|pt)?\s*$");

        internal Cell(Shape shape)
        {
            Shape = shape;
            FormulaU = string.Empty;
        }

        internal Shape Shape { get; private set; }

        /// <summary>The shape whose connection point this connector end is glued to.</summary>
        internal Shape GluedTo { get; private set; }

        public string FormulaU { get; set; }

        /// <summary>The formula's value in inches where it is a plain number or measure, else NaN.</summary>
        internal double Inches
        {
            get
            {
                Match match = MeasureFormula.Match(FormulaU);
                if (!match.Success)
                {
                    return double.NaN;
                }
                double value = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                switch (match.Groups[2].Value)
                {
                    case "mm": return value / 25.4;
                    case "cm": return value / 2.54;
                    case "pt": return value / 72;
                    default: return value;
                }
            }
        }

        public string this[object unitsNameOrCode]
        {
            get { return get_ResultStrU(unitsNameOrCode); }
        }

        public string get_ResultStr(object unitsNameOrCode)
        {
            return get_ResultStrU(unitsNameOrCode);
        }

        /// <summary>The cell's result as text: a quoted string formula without its quotes, else the formula itself.</summary>
        public string get_ResultStrU(object unitsNameOrCode)
        {
            string formula = FormulaU.Trim();
            return formula.Length >= 2 && formula[0] == '"' && formula[formula.Length - 1] == '"'
                ? formula.Substring(1, formula.Length - 2).Replace("\"\"", "\"")
                : formula;
        }

        public void GlueTo(Cell cellObject)
        {
            GluedTo = cellObject.Shape;
        }
    }

    public class Characters
    {
        private readonly Shape shape;

        internal Characters(Shape shape)
        {
            this.shape = shape;
            End = shape.TextValue.Length;
        }

        public int Begin { get; set; }

        public int End { get; set; }

        public int CharCount
        {
            get { return End - Begin; }
        }

        /// <summary>Sets a character format cell (CharProps) for the characters.</summary>
        public int this[short cellIndex]
        {
            set { shape.get_CellsSRC((short)VisSectionIndices.visSectionCharacter, (short)VisRowIndices.visRowCharacter, cellIndex).FormulaU = value.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>Replaces the characters from Begin to End.</summary>
        public string Text
        {
            get { return shape.TextValue.Substring(Begin, CharCount); }
            set
            {
                string text = shape.TextValue;
                int begin = Math.Min(Begin, text.Length);
                shape.TextValue = text.Substring(0, begin) + value + text.Substring(Math.Min(End, text.Length));
                End = begin + value.Length;
            }
        }

        /// <summary>Puts a field showing the named cell's current result in place of the characters from Begin to End.</summary>
        public void AddCustomFieldU(string formula, short format)
        {
            Text = shape.get_CellsU(formula).get_ResultStrU(string.Empty);
        }
    }
}

// Stand-in for the shapes of Aspose.Slides (Aspose.Slides for .NET, old PPT API): the shape
// collection of a slide, plain shapes, rectangles, connectors, picture frames and tables, in the
// slide's units (576 to the inch).
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace Aspose.Slides
{
    public enum ConnectorType { Straight, Bent }

    public class Shapes : IEnumerable<Shape>
    {
        private readonly List<Shape> list = new List<Shape>();

        internal Shapes(Slide slide)
        {
            Slide = slide;
        }

        internal Slide Slide { get; private set; }

        public int Count { get { return list.Count; } }

        public Shape this[int index] { get { return list[index]; } }

        /// <summary>Adds a shape from a stream written by Shape.Serialize.</summary>
        public Shape Add(Stream stream)
        {
            return Add(PresentationXml.ReadShape(stream, Slide.Presentation));
        }

        public Rectangle AddRectangle(int x, int y, int width, int height)
        {
            return (Rectangle)Add(new Rectangle { X = x, Y = y, Width = width, Height = height });
        }

        public Connector AddConnector(ConnectorType type, Point begin, Point end)
        {
            var connector = new Connector { Type = type };
            connector.SetPoints(begin, end);
            return (Connector)Add(connector);
        }

        internal Shape Add(Shape shape)
        {
            shape.Presentation = Slide.Presentation;
            list.Add(shape);
            return shape;
        }

        // Enumerated as objects, as the library's collections are; LINQ sees the typed items.
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator<Shape> IEnumerable<Shape>.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Shape
    {
        private int width, height;

        internal Presentation Presentation { get; set; }

        public int X { get; set; }
        public int Y { get; set; }

        public int Width
        {
            get { return TextFrame != null && TextFrame.FitShapeToText && !TextFrame.WrapText ? TextFrame.FittedWidth() : width; }
            set { width = value; }
        }

        public int Height
        {
            get { return TextFrame != null && TextFrame.FitShapeToText ? TextFrame.FittedHeight() : height; }
            set { height = value; }
        }

        public string AlternativeText { get; set; }
        public TextFrame TextFrame { get; internal set; }
        public Placeholder Placeholder { get; internal set; }
        public bool IsTextHolder { get { return Placeholder is TextHolder; } }

        /// <summary>Writes the shape so that Shapes.Add(stream) can add a copy of it to a slide.</summary>
        public void Serialize(Stream stream)
        {
            PresentationXml.WriteShape(this, stream);
        }
    }

    public class LineFormat
    {
        internal LineFormat()
        {
            ShowLines = true;
            ForeColor = Color.Black;
            Width = 1;
        }

        public bool ShowLines { get; set; }
        public Color ForeColor { get; set; }
        public double Width { get; set; }
    }

    public class Rectangle : Shape
    {
        internal Rectangle()
        {
            LineFormat = new LineFormat();
        }

        public LineFormat LineFormat { get; private set; }

        public TextFrame AddTextFrame(string text)
        {
            TextFrame = new TextFrame(this);
            TextFrame.Text = text;
            return TextFrame;
        }
    }

    public class Connector : Shape
    {
        internal Connector()
        {
            LineFormat = new LineFormat();
        }

        public LineFormat LineFormat { get; private set; }
        internal ConnectorType Type { get; set; }
        internal Point Begin { get; private set; }
        internal Point End { get; private set; }

        /// <summary>Starts the line at a connection site of a shape: 0 top, 1 left, 2 bottom, 3 right.</summary>
        public void ConnectBegin(Shape shape, int site)
        {
            SetPoints(Site(shape, site), End);
        }

        public void ConnectEnd(Shape shape, int site)
        {
            SetPoints(Begin, Site(shape, site));
        }

        internal void SetPoints(Point begin, Point end)
        {
            Begin = begin;
            End = end;
            X = System.Math.Min(begin.X, end.X);
            Y = System.Math.Min(begin.Y, end.Y);
            Width = System.Math.Abs(end.X - begin.X);
            Height = System.Math.Abs(end.Y - begin.Y);
        }

        private static Point Site(Shape shape, int site)
        {
            if (shape == null || site < 0)
            {
                throw new PptEditException("A connector can only be glued to a connection site of a shape.");
            }
            switch (site % 4)
            {
                case 0: return new Point(shape.X + shape.Width / 2, shape.Y);
                case 1: return new Point(shape.X, shape.Y + shape.Height / 2);
                case 2: return new Point(shape.X + shape.Width / 2, shape.Y + shape.Height);
                default: return new Point(shape.X + shape.Width, shape.Y + shape.Height / 2);
            }
        }
    }

    public class PictureFrame : Shape
    {
        /// <summary>Id of the picture in the presentation's Pictures that the frame shows.</summary>
        public int PictureId { get; set; }
    }

    public class Cell
    {
        internal Cell()
        {
            TextFrame = new TextFrame(null);
        }

        public TextFrame TextFrame { get; internal set; }

        /// <summary>Columns and rows this cell spans after MergeCells; 0 for a cell merged into another.</summary>
        internal int ColSpan = 1, RowSpan = 1;
    }

    public class Table : Shape
    {
        internal readonly List<List<Cell>> Rows = new List<List<Cell>>();

        public int RowsNumber { get { return Rows.Count; } }
        public int ColumnsNumber { get { return Rows.Count == 0 ? 0 : Rows[0].Count; } }

        /// <summary>Returns the cell at a column and a row (both 0-based), or null.</summary>
        public Cell GetCell(int column, int row)
        {
            return row >= 0 && row < Rows.Count && column >= 0 && column < Rows[row].Count ? Rows[row][column] : null;
        }

        /// <summary>Adds a row at the end, with the last row's formatting and empty text.</summary>
        public void AddRow()
        {
            var row = new List<Cell>();
            foreach (Cell last in Rows[Rows.Count - 1])
            {
                var cell = new Cell();
                foreach (Paragraph paragraph in last.TextFrame.Paragraphs.Take(1))
                {
                    var copy = new Paragraph(paragraph);
                    foreach (Portion portion in copy.Portions) portion.Text = string.Empty;
                    cell.TextFrame.Paragraphs.Add(copy);
                }
                row.Add(cell);
            }
            Rows.Add(row);
        }

        /// <summary>Merges the rectangle of cells from the first to the second into the first.</summary>
        public void MergeCells(Cell first, Cell second)
        {
            int r1 = Rows.FindIndex(r => r.Contains(first)), c1 = Rows[r1].IndexOf(first);
            int r2 = Rows.FindIndex(r => r.Contains(second)), c2 = Rows[r2].IndexOf(second);
            for (int r = System.Math.Min(r1, r2); r <= System.Math.Max(r1, r2); r++)
                for (int c = System.Math.Min(c1, c2); c <= System.Math.Max(c1, c2); c++)
                    Rows[r][c].ColSpan = Rows[r][c].RowSpan = 0;
            first.ColSpan = System.Math.Abs(c2 - c1) + 1;
            first.RowSpan = System.Math.Abs(r2 - r1) + 1;
        }
    }

    /// <summary>Stand-in for Aspose.Slides.PptEditException: an edit the presentation cannot take.</summary>
    public class PptEditException : System.Exception
    {
        public PptEditException(string message) : base(message)
        {
        }
    }
}

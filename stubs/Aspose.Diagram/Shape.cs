// Stand-in for Aspose.Diagram's Shape with the ShapeSheet sections the code sets (XForm, XForm1D,
// Line, Misc, TextBlock, TextXForm, Layout, Controls, Chars, Text) and the value cells in them,
// each holding a value and a formula (Ufe.F).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Aspose.Diagram
{
    public class Shape
    {
        private static long lastId;

        public Shape()
        {
            Shapes = new ShapeCollection();
            Chars = new CharCollection();
            Controls = new ControlCollection();
            Text = new Text();
            FillStyle = new StyleSheet();
            LineStyle = new StyleSheet();
        }

        public long ID { get; set; }
        public string Name { get; set; }
        public string NameU { get; set; }
        public TypeValue Type { get; set; }
        public Master Master { get; set; }
        public Shape MasterShape { get; set; }
        public ShapeCollection Shapes { get; private set; }
        public CharCollection Chars { get; private set; }
        public ControlCollection Controls { get; private set; }
        public Text Text { get; private set; }
        public StyleSheet FillStyle { get; private set; }
        public StyleSheet LineStyle { get; private set; }
        public readonly XForm XForm = new XForm();
        public readonly XForm1D XForm1D = new XForm1D();
        public readonly Line Line = new Line();
        public readonly Misc Misc = new Misc();
        public readonly TextBlock TextBlock = new TextBlock();
        public readonly TextXForm TextXForm = new TextXForm();
        public readonly Layout Layout = new Layout();

        /// <summary>The master the shape was added with, by name.</summary>
        internal string MasterName { get; set; }

        internal bool ToFront { get; private set; }

        public void BringToFront()
        {
            ToFront = true;
        }

        /// <summary>IDs of the shapes glued to this one; the stand-in makes no glue, so there are none.</summary>
        public long[] GluedShapes(GluedShapesFlags flags, object connectionPoint, Shape otherShape)
        {
            return new long[0];
        }

        internal static long NextId()
        {
            return ++lastId;
        }
    }

    public class ShapeCollection : IEnumerable
    {
        internal readonly List<Shape> Items = new List<Shape>();

        public Shape this[int index]
        {
            get { return Items[index]; }
        }

        /// <summary>Adds the shape, giving it a new ID, and returns that ID.</summary>
        public long Add(Shape shape)
        {
            shape.ID = Shape.NextId();
            Items.Add(shape);
            return shape.ID;
        }

        public Shape GetShape(long id)
        {
            return Items.FirstOrDefault(s => s.ID == id);
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }

    public class Ufe
    {
        public string F { get; set; }
    }

    /// <summary>A ShapeSheet cell: a value, or a formula in Ufe.F.</summary>
    public class DoubleValue
    {
        private static readonly Regex MeasureFormula = new Regex(@"^\s*(-?\d+(?:\.\d+)?)\s*(in|mm|cm|pt)?\s*$");
        private double value;

        public DoubleValue()
        {
            Ufe = new Ufe();
        }

        public Ufe Ufe { get; private set; }

        internal bool IsSet { get; private set; }

        public double Value
        {
            get { return value; }
            set { this.value = value; IsSet = true; }
        }

        /// <summary>The value in inches: the value set, else a formula that is a plain measure, else the fallback.</summary>
        internal double Inches(double fallback)
        {
            Match match = MeasureFormula.Match(Ufe.F ?? string.Empty);
            if (IsSet || !match.Success)
            {
                return IsSet ? value : fallback;
            }
            double number = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            switch (match.Groups[2].Value)
            {
                case "mm": return number / 25.4;
                case "cm": return number / 2.54;
                case "pt": return number / 72;
                default: return number;
            }
        }
    }

    public class BoolValue
    {
        public BoolValue()
        {
            Ufe = new Ufe();
        }

        public BOOL Value { get; set; }

        public Ufe Ufe { get; private set; }
    }

    public class ShapePlaceStyle
    {
        public ShapePlaceStyleValue Value { get; set; }
    }

    public class XForm
    {
        public readonly DoubleValue PinX = new DoubleValue(), PinY = new DoubleValue(), Width = new DoubleValue(), Height = new DoubleValue(), Angle = new DoubleValue();
    }

    public class XForm1D
    {
        public readonly DoubleValue BeginX = new DoubleValue(), BeginY = new DoubleValue(), EndX = new DoubleValue(), EndY = new DoubleValue();
    }

    public class Line
    {
        public readonly DoubleValue LineColor = new DoubleValue(), Rounding = new DoubleValue();
    }

    public class Misc
    {
        public readonly BoolValue HideText = new BoolValue();
    }

    public class TextBlock
    {
        public readonly DoubleValue LeftMargin = new DoubleValue(), RightMargin = new DoubleValue();
    }

    public class TextXForm
    {
        public readonly DoubleValue TxtAngle = new DoubleValue(), TxtHeight = new DoubleValue();
    }

    public class Layout
    {
        public readonly BoolValue ShapePermeablePlace = new BoolValue();
        public readonly ShapePlaceStyle ShapePlaceStyle = new ShapePlaceStyle();
    }

    public class Control
    {
        public readonly DoubleValue X = new DoubleValue(), Y = new DoubleValue();
    }

    public class ControlCollection : List<Control>
    {
    }

    public class Prop
    {
    }

    /// <summary>A character format row; the stand-in keeps no formatting.</summary>
    public class Char
    {
    }

    public class CharCollection : List<Char>
    {
    }

    /// <summary>Marks the start of a character format run in a shape's text.</summary>
    public class Cp
    {
        public Cp(int index)
        {
        }
    }

    public class Txt
    {
        public Txt(string text)
        {
            Value = text;
        }

        internal string Value { get; private set; }
    }

    public class Text
    {
        public Text()
        {
            Value = new List<object>();
        }

        /// <summary>The text's runs: Txt pieces of text and Cp format marks.</summary>
        public List<object> Value { get; private set; }

        internal string Plain
        {
            get { return string.Concat(Value.OfType<Txt>().Select(t => t.Value)); }
        }
    }
}

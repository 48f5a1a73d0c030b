// Stand-in for the gauge elements of Dundas Gauge for Windows Forms (Dundas.Gauges.WinControl):
// linear gauges, scales and pointers, numeric indicators and input values, with the appearance
// settings the code gives them. Positions and sizes are in percent of the container.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Dundas.Gauges.WinControl
{
    public enum BackFrameShape { Rectangular }

    public enum BackFrameStyle { None, Simple, Edged }

    public enum GradientType { None, NoGradient, TopBottom }

    public enum GaugeOrientation { Auto }

    public enum NumericIndicatorStyle { Mechanical }

    public class NamedElement
    {
        public string Name { get; set; }
    }

    public class NamedCollection<T> : List<T> where T : NamedElement
    {
        public T this[string name]
        {
            get { return this.FirstOrDefault(item => item.Name == name); }
        }
    }

    public class GaugeLocation
    {
        public float X { get; set; }
        public float Y { get; set; }
    }

    public class GaugeSize
    {
        public GaugeSize()
        {
            Width = Height = 100;
        }

        public float Width { get; set; }
        public float Height { get; set; }
    }

    public class BackFrame
    {
        public Color BackColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Color FrameColor { get; set; }
        public Color FrameGradientEndColor { get; set; }
        public GradientType FrameGradientType { get; set; }
        public BackFrameShape FrameShape { get; set; }
        public BackFrameStyle FrameStyle { get; set; }
        public float FrameWidth { get; set; }
    }

    public class InputValue : NamedElement
    {
    }

    /// <summary>
    /// The frame, location, size, scales and pointers of a linear gauge are only held in this stub;
    /// nothing draws them, whereas Dundas Gauge renders each linear gauge.
    /// </summary>
    public class LinearGauge : NamedElement
    {
        public LinearGauge()
        {
            BackFrame = new BackFrame();
            Location = new GaugeLocation();
            Size = new GaugeSize();
            Pointers = new NamedCollection<LinearPointer>();
            Scales = new NamedCollection<LinearScale>();
        }

        public BackFrame BackFrame { get; private set; }
        public GaugeLocation Location { get; private set; }
        public GaugeSize Size { get; private set; }
        public GaugeOrientation Orientation { get; set; }
        public NamedCollection<LinearPointer> Pointers { get; private set; }
        public NamedCollection<LinearScale> Scales { get; private set; }
    }

    public class LinearPointer : NamedElement
    {
        public Color FillColor { get; set; }
        public GradientType FillGradientType { get; set; }
        public Color ThermometerBackColor { get; set; }
        public Color ThermometerBackGradientEndColor { get; set; }
    }

    public class TickMark
    {
        public int BorderWidth { get; set; }
        public Color FillColor { get; set; }
        public float Width { get; set; }
    }

    public class LinearScale : NamedElement
    {
        public LinearScale()
        {
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark();
        }

        public int BorderWidth { get; set; }
        public Color FillColor { get; set; }
        public Color FillGradientEndColor { get; set; }
        public double Interval { get; set; }
        public double Maximum { get; set; }
        public float Width { get; set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
    }

    public class NumericIndicator : NamedElement
    {
        public NumericIndicator()
        {
            Location = new GaugeLocation();
            Size = new GaugeSize();
            DigitColor = Color.Black;
            ShowDecimalPoint = true;
        }

        public double Value { get; set; }
        public string FormatString { get; set; }
        public int Decimals { get; set; }
        public int Digits { get; set; }
        public bool ShowDecimalPoint { get; set; }
        public bool ShowLeadingZeros { get; set; }
        /// <summary>
        /// Style and IndicatorStyle are only stored: the container draws the value as plain text in
        /// DigitColor, not as mechanical digit cells as Dundas Gauge does, and LedDimColor,
        /// DecimalColor and the back and border settings are not used.
        /// </summary>
        public NumericIndicatorStyle Style { get; set; }
        public NumericIndicatorStyle IndicatorStyle { get; set; }
        public string Parent { get; set; }
        public GaugeLocation Location { get; private set; }
        public GaugeSize Size { get; private set; }
        public Color BackColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Color DecimalColor { get; set; }
        public Color DigitColor { get; set; }
        public Color LedDimColor { get; set; }

        /// <summary>The value as shown: FormatString with Decimals decimal places, padded with zeros to Digits when ShowLeadingZeros.</summary>
        internal string Text
        {
            get
            {
                string text = Value.ToString((string.IsNullOrEmpty(FormatString) ? "F" : FormatString) + (ShowDecimalPoint ? Decimals : 0));
                return ShowLeadingZeros ? text.PadLeft(Digits, '0') : text;
            }
        }
    }
}

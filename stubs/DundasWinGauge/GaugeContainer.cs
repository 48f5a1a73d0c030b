// Stand-in for Dundas.Gauges.WinControl.GaugeContainer (Dundas Gauge for Windows Forms): a Windows
// Forms control that keeps its gauges, numeric indicators and input values and draws its back frame
// and each numeric indicator's value as text.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dundas.Gauges.WinControl
{
    public class GaugeContainer : Control, ISupportInitialize
    {
        public GaugeContainer()
        {
            BackFrame = new BackFrame();
            LinearGauges = new NamedCollection<LinearGauge>();
            NumericIndicators = new NamedCollection<NumericIndicator>();
            Values = new NamedCollection<InputValue>();
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public BackFrame BackFrame { get; private set; }

        public bool InternalBackgroundPaint { get; set; }

        public NamedCollection<LinearGauge> LinearGauges { get; private set; }

        public NamedCollection<NumericIndicator> NumericIndicators { get; private set; }

        public NamedCollection<InputValue> Values { get; private set; }

        public void BeginInit()
        {
        }

        /// <summary>Draws the gauges as set up.</summary>
        public void EndInit()
        {
            Invalidate();
        }

        /// <summary>
        /// Only the back frame, as flat colours, and each indicator's text are painted; linear
        /// gauges, gradients, borders and frame shape are ignored, whereas Dundas Gauge renders all
        /// of these.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            if (BackFrame.FrameStyle != BackFrameStyle.None)
            {
                using (var frame = new SolidBrush(BackFrame.FrameColor))
                {
                    e.Graphics.FillRectangle(frame, bounds);
                }
                bounds.Inflate(-(int)BackFrame.FrameWidth, -(int)BackFrame.FrameWidth);
            }
            using (var back = new SolidBrush(BackFrame.BackColor))
            {
                e.Graphics.FillRectangle(back, bounds);
            }
            foreach (NumericIndicator indicator in NumericIndicators)
            {
                var area = new RectangleF(bounds.X + bounds.Width * indicator.Location.X / 100, bounds.Y + bounds.Height * indicator.Location.Y / 100,
                    bounds.Width * indicator.Size.Width / 100, bounds.Height * indicator.Size.Height / 100);
                using (var digits = new SolidBrush(indicator.DigitColor))
                using (var format = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
                {
                    e.Graphics.DrawString(indicator.Text, Font, digits, area, format);
                }
            }
        }
    }
}

// Stand-in for Dundas.Charting.WinControl.Chart (Dundas Chart for Windows Forms): a Windows Forms
// control that keeps the areas, series, legends and titles the code adds and draws them with
// System.Drawing, on screen and through Printing.PrintPaint.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new ChartAreaCollection();
            Series = new SeriesCollection();
            Legends = new LegendCollection();
            Titles = new TitleCollection();
            Printing = new PrintingManager(this);
            PaletteCustomColors = new Color[0];
            BackColor = Color.White;
            Size = new Size(300, 300);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        public LegendCollection Legends { get; private set; }
        public TitleCollection Titles { get; private set; }
        public Color[] PaletteCustomColors { get; set; }
        public PrintingManager Printing { get; private set; }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ChartPainter.Paint(this, e.Graphics, ClientRectangle);
        }
    }

    public class PrintingManager
    {
        private readonly Chart chart;

        internal PrintingManager(Chart chart)
        {
            this.chart = chart;
        }

        /// <summary>Draws the chart into the given rectangle of the graphics.</summary>
        public void PrintPaint(Graphics graphics, Rectangle position)
        {
            ChartPainter.Paint(chart, graphics, position);
        }
    }
}

using System.Windows.Forms;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// The download page: a read-only list of what has been loaded so far, newest last.
    /// </summary>
    public class SimpleProgressDisplayControl : UserControl
    {
        private readonly ListBox lines;

        public SimpleProgressDisplayControl()
        {
            lines = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            Controls.Add(lines);
        }

        public void ClearDisplay()
        {
            lines.Items.Clear();
        }

        public void AddLine(string line)
        {
            lines.Items.Add(line);
            lines.TopIndex = lines.Items.Count - 1;
        }
    }
}

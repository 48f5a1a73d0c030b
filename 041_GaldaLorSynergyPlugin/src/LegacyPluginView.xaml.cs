/*
 * Hosts a Windows Forms control inside a WPF user control by wrapping it in a scrolling panel that
 * fills the view.
 */
using System.Windows.Controls;
using System.Windows.Forms;

namespace GaldaLor.Synergy.Plugin
{
    /// <summary>
    /// Interaction logic for LegacyPluginView.xaml
    /// </summary>
    public partial class LegacyPluginView : System.Windows.Controls.UserControl
    {
        public LegacyPluginView(System.Windows.Forms.Control legacyForm)
        {
            InitializeComponent();

            legacyForm.Dock = DockStyle.Fill;

            var panel = new System.Windows.Forms.Panel();
            panel.AutoScroll = true;
            panel.Dock = DockStyle.Fill;
            // Scrollbars appear once the view shrinks below the legacy form's minimum size, so the
            // form is not squeezed.
            panel.AutoScrollMinSize = legacyForm.MinimumSize;
            panel.Controls.Add(legacyForm);

            WinFormHost.Child = panel;
        }
    }
}

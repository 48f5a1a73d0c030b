/*
 * Code-behind for a WPF user control; its constructor only calls InitializeComponent to build the
 * control from its markup.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;

namespace GaldaLor.Synergy.RequirementsWorkbench.Common.View
{
    /// <summary>
    /// Interaction logic for NotesView.xaml
    /// </summary>
    public partial class NotesView : UserControl
    {
        public NotesView()
        {
            this.InitializeComponent();
        }
    }
}

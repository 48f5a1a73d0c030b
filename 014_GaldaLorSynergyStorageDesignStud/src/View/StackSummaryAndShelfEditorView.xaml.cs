/*
 * Code-behind for a WPF user control whose constructor only loads the content declared in its
 * XAML; it adds no event handlers or other logic.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{      
    /// <summary>
    /// Interaction logic for StackSummaryAndShelfEditorView.xaml
    /// </summary>
    public partial class StackSummaryAndShelfEditorView : UserControl
    {
        public StackSummaryAndShelfEditorView()
        {
            this.InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace GaldaLor.Synergy.Common.View
{
    /// <summary>
    /// Interaction logic for NowLoginView.xaml
    /// </summary>
    public partial class NowLoginView : UserControl
    {
        public NowLoginView()
        {
            // UserName binds through DataContext, refreshing on every keystroke.
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The copyright notice opened from the About screen.
    /// </summary>
    public partial class CopyrightView : UserControl
    {
        public CopyrightView()
        {
            InitializeComponent();
        }
    }
}

using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Shows the messages of the day one page at a time, with previous/next, acknowledge and close.
    /// </summary>
    public partial class MessageOfTheDayView : UserControl
    {
        public MessageOfTheDayView()
        {
            InitializeComponent();
        }
    }
}

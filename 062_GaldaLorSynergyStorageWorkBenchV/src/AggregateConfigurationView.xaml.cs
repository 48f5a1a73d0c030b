/*
 * Code-behind that adds nothing beyond loading the control's XAML-declared interface in its
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
    public partial class AggregateConfigurationView : UserControl
    {
        public AggregateConfigurationView()
        {
            InitializeComponent();
        }
    }
}

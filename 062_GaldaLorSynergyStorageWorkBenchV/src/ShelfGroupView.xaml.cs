/*
 * Adds no behaviour beyond loading the control's XAML-defined layout in its constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
    public partial class ShelfGroupView : UserControl
    {
        public ShelfGroupView()
        {
            InitializeComponent();
        }
    }
}

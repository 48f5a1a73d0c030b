/*
 * Code-behind for the project recipient update user control; construction only loads the layout
 * and named elements defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Interaction logic for UpdateProjectRecipentView.xaml
    /// </summary>
    public partial class UpdateProjectRecipentView : UserControl
    {
        public UpdateProjectRecipentView()
        {
            InitializeComponent();
        }
    }
}

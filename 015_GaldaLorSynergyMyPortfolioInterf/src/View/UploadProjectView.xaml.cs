/*
 * Code-behind for the project upload user control; it holds no logic of its own, and the
 * constructor only builds the layout declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.MyPortfolio.Model;
using Ionic.Zip;
using PostSharp.Extensibility;
using GaldaLor.Synergy.Metrics;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Interaction logic for UploadProjectView.xaml
    /// </summary>
    public partial class UploadProjectView : UserControl
    {
        public UploadProjectView()
        {
            // Named elements from the XAML exist only after this call returns.
            InitializeComponent();
        }
    }
}

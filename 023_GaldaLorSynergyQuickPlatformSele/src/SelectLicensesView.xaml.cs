/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
  /// <summary>
  /// Interaction logic for SelectLicensesView.xaml
  /// </summary>
  public partial class SelectLicensesView : UserControl
  {
    public SelectLicensesView()
    {
      InitializeComponent();
    }
  }
}

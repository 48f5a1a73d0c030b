/*
 * Code-behind for a navigation user control with no handlers of its own; the constructor only
 * loads its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
   /// <summary>
   /// Interaction logic for LIFNavigationView.xaml
   /// </summary>
   public partial class LIFNavigationView : UserControl
   {
       public LIFNavigationView()
       {
           this.InitializeComponent();
       }
      }

}

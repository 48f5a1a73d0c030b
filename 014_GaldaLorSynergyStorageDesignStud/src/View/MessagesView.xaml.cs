/*
 * Mirrors the grid's current cell into MessagesViewModel.Selection, using the item of the row
 * holding that cell.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
	/// <summary>
	/// Interaction logic for MessagesView.xaml
	/// </summary>
	public partial class MessagesView : UserControl
	{
         public MessagesView()
         {
             this.InitializeComponent();
         }
      
        public void CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            // A null new cell leaves the previous Selection in place.
            if (e.NewCell != null)
            {
                // The row's DataContext is its bound item, so the row's item is passed rather than
                // the cell's value.
                var dataContext=((System.Windows.FrameworkElement)(e.NewCell.ParentRow)).DataContext;
                var vm = this.DataContext as MessagesViewModel;
                if (vm != null) vm.Selection = dataContext;
            } 
        }
    
      }
}

/*
 * Deletes the Site passed as the parameter inside one undo group. If that site is the item
 * selected in the site list, the editor is then cleared so it no longer shows the site.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
   public class DeleteSiteCommand : CommandWithUndoSupport
   {
      public override bool CanExecute(object parameter)
      {
         return parameter is Site;
      }

      protected override void ExecuteInsideUndoGroup(object parameter)
      {
         var site = (Site)parameter;

         // The selection is read before the delete, so it is compared against what was selected
         // when the command ran.
         var selectedNode = (Navigator as SiteListViewModel).SelectedItem;

         site.Delete();

         if (selectedNode != null && selectedNode is Site &&
             (selectedNode as Site).Equals(site))
         {
            Navigator.SwitchToEditor(null);
         }
      }

      protected override string GetOperationDescription(object parameter)
      {
         return string.Format("delete site {0}",
            ((Site)parameter).Name);
      }
   }
}

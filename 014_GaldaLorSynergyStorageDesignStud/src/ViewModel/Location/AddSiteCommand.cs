/*
 * Opens the editor on a new Site for the scenario passed as the command parameter, and does all of
 * this inside one undo group labelled "create Site".
 */
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
   public class AddSiteCommand : CommandWithUndoSupport
   {
      public override bool CanExecute(object parameter)
      {
         return Navigator != null;
      }

      protected override void ExecuteInsideUndoGroup(object parameter)
      {
         // A parameter that is not a ScenarioModel yields null, and that null is then given to
         // both the new site and its details view model as their model.
         var scenarioModel = parameter as ScenarioModel;
         Navigator.SwitchToEditorWithNew(
            site => new SiteDetailsViewModel(site, scenarioModel),
            () =>
            {
               var newSite = new Site();
               newSite.Model = scenarioModel;

               return newSite.AutoName();
            });
      }

      protected override string GetOperationDescription(object parameter)
      {
         return "create Site";
      }
   }
}

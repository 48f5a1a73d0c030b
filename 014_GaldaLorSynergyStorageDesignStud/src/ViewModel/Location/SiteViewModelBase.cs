/*
 * Base for site editor view models: it never reports the current UI context as appropriate, and
 * opening one asks for the "Sites" breadcrumb on the given navigation object.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
   [EditorIsDefault]
   public abstract class SiteViewModelBase : EditorViewModelTempBase
   {
      public override bool CheckAppropriateUIContext(object context)
      {
         var sds = (IControlOverallNavigation)context;
         return false;
      }

      public override void OpenAppropriateUIContext(object context)
      {
         var sds = context as IControlOverallNavigation;
         FindBreadCrumb("Sites", sds);
         return;
      }

      private void NavigateTo(IControlOverallNavigation sds)
      {
         // This only records the navigation object, and the parameterless override passes the
         // stored one back in.
         mainViewModel = sds;
      }

      protected override void NavigateTo()
      {
         NavigateTo(mainViewModel);
      }
   }
}

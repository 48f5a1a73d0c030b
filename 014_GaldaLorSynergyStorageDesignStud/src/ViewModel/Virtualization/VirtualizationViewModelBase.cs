/*
 * Base for virtualization editors: it reports whether the virtualization navigation page is
 * showing and navigates there. The storage-system breadcrumb is added first if missing, because
 * the Virtualization breadcrumb is attached under it. The navigation context is kept in
 * mainViewModel so the parameterless NavigateTo can repeat the move.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [EditorIsDefault]
    public abstract class VirtualizationViewModelBase : EditorViewModelTempBase
    {
        public override bool CheckAppropriateUIContext( object context )
        {
            // This is a hard cast, so a context that does not implement IControlOverallNavigation
            // throws.
            IControlOverallNavigation nav = (IControlOverallNavigation) context;
            return nav.NavigationViewModel is VirtualizationNavigationViewModel;
        }

        public override void OpenAppropriateUIContext( object context )
        {
            IControlOverallNavigation mvm = context as IControlOverallNavigation;
            if (FindBreadCrumb( "Storage System", mvm ) == null)
                mvm.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
            NavigateTo(mvm);
        }

        private void NavigateTo(IControlOverallNavigation sds)
        {
            mainViewModel = sds;
            AddBreadCrumb( "Virtualization", StorageSystemBreadCrumb, null );
            var nvm = new VirtualizationNavigationViewModel( sds );
            NavigateToNewPage( sds, nvm );
        }

        protected override void NavigateTo()
        {
            NavigateTo(mainViewModel);
        }
    }
}

/*
 * Base for third-party storage editors that checks whether the navigation already shows
 * third-party storage and opens it if not. Opening adds breadcrumbs and a new navigation page, and
 * keeps the context so that the parameterless NavigateTo can repeat this.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    [EditorIsDefault]
    [AutoNotifyPropertyChanged]
    public abstract class ThirdPartyStorageViewModelBase : EditorViewModelTempBase
    {
        public override bool CheckAppropriateUIContext(object context)
        {
            IControlOverallNavigation control = (IControlOverallNavigation)context;
            return control.NavigationViewModel is ThirdPartyStorageNavigationViewModel;
        }

        public override void OpenAppropriateUIContext(object context)
        {
            IControlOverallNavigation sds = context as IControlOverallNavigation;

            // The Storage System crumb is made sure of first, because NavigateTo adds the 3rd
            // Party Storage crumb against StorageSystemBreadCrumb.
            if (FindBreadCrumb("Storage System", sds) == null)
            {
                ((SDSMainViewModel)sds).HomeNavigationViewModel.AddStorageSystemBreadCrumb();
            }

            NavigateTo(sds);
        }

        private void NavigateTo(IControlOverallNavigation sds)
        {
            mainViewModel = sds;
            AddBreadCrumb("3rd Party Storage", StorageSystemBreadCrumb, null);
            var navigationViewModel = new ThirdPartyStorageNavigationViewModel(sds);
            NavigateToNewPage(sds, navigationViewModel);
        }

        protected override void NavigateTo()
        {
            this.NavigateTo(mainViewModel);
        }
    }
}

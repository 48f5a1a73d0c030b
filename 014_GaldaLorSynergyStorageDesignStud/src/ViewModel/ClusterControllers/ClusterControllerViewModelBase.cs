/*
 * Base for cluster/controller editors that navigates the shell to the cluster controller list
 * page. It first makes sure a "Storage System" breadcrumb exists, then adds a "Cluster/Controller"
 * crumb under it. The navigation context is kept in mainViewModel, so clicking the crumb later can
 * navigate again without being given a context.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    #region View Models
    [AutoNotifyPropertyChanged]
    [EditorIsDefault]
    public abstract class ClusterControllerViewModelBase : EditorViewModelTempBase
    {
        public override bool CheckAppropriateUIContext(object context)
        {
            // A direct cast, so the context must implement IControlOverallNavigation.
            var sds = (IControlOverallNavigation)context;
            return sds.NavigationViewModel is ClusterControllerListViewModel;
        }

        public override void OpenAppropriateUIContext(object context)
        {
            var sds = context as IControlOverallNavigation;
            // The Storage System crumb must exist first, because AddBreadCrumb throws when the
            // parent crumb is null.
            if (FindBreadCrumb("Storage System", sds) == null)
            {
                sds.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
            }
            NavigateToClusterController(sds);
        }
        private void NavigateToClusterController(IControlOverallNavigation sds)
        {
            // Must be set before AddBreadCrumb and StorageSystemBreadCrumb, because both read
            // mainViewModel.
            mainViewModel = sds;
            AddBreadCrumb("Cluster/Controller", StorageSystemBreadCrumb);
            var vm = sds.ViewModelFactory.GetViewModel<ClusterControllerListViewModel>();
            NavigateToNewPage(sds, vm);
        }

        protected override void NavigateTo()
        {
            // Runs when the breadcrumb command fires, reusing the context stored by the last
            // navigation.
            NavigateToClusterController(mainViewModel);
        }
    }
    #endregion View Models
}

/*
 * Navigation shared by storage-container editors. It tests whether the current navigation page is
 * the storage containers view and, when opening, adds the Storage System breadcrumb if it is
 * missing and then the Storage Containers breadcrumb. The navigation context is stored, so the
 * parameterless NavigateTo can repeat the trip later.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;



namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [EditorIsDefault]
    [AutoNotifyPropertyChanged]
    public abstract class StorageContainersViewModelBase : EditorViewModelTempBase
    {

        public override bool CheckAppropriateUIContext(object context)
        {
            var sds = (IControlOverallNavigation) context;
            return sds.NavigationViewModel is StorageContainersViewModel;
        }

        public override void OpenAppropriateUIContext(object context)
        {
            var top = context as IControlOverallNavigation;
            if (FindBreadCrumb("Storage System", top) == null)
            {
                top.HomeNavigationViewModel.AddStorageSystemBreadCrumb();
            }             
            NavigateTo(top);
        }

        private void NavigateTo(IControlOverallNavigation sds)
        {
            mainViewModel = sds;
            var svm = (sds).ViewModelFactory.GetViewModel<StorageContainersViewModel>();

            var ssnvm = new StorageSystemNavigationViewModel(sds);
            ssnvm.AddStorageContainersBreadCrumb();
            NavigateToNewPage(sds, svm);

        }

        protected override void NavigateTo()
        {
           // Depends on an earlier OpenAppropriateUIContext call having stored mainViewModel.
           NavigateTo(mainViewModel);
     }
    }
}

/*
 * Navigation view model for the mapped-storage page of the hosts area; it passes the parent
 * navigation controller to its base and shows a blank welcome view as its page.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts

{
    [AutoNotifyPropertyChanged]
    public class HostsMappedStorageViewModel : BaseNavigationViewModel
    {
        public HostsMappedStorageViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            AttachCommand();
        }

        /// <summary>
        /// Each call builds a new view instance rather than reusing one.
        /// </summary>
        public override UserControl CreateView()
        {
            return new BlankWelcomeView();
        }
        private void AttachCommand()
        {
            
        }
    }

}

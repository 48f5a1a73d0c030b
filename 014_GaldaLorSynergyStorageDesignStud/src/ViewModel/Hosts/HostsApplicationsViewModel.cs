using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts
{
    #region comments about this class
    // Naming Convention : When creating new [View]Model class, 
    // you will use the naming convention 
    // [View]Model: [Usage]ViewModel, [UI-Association]View
    // [UI-Association] server as a postfix to indicate with View is associated with current class
    // with this naming convention, we will expect a pair of ctivity.[usage].View and .ViewModel.[Usage]ViewModel to be put in same 
    // folder.
    #endregion

    [AutoNotifyPropertyChanged]
    public class HostsApplicationsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Placeholder screen for hosts and applications; it has no commands or state, and
        /// AttachCommand is empty.
        /// </summary>
        public HostsApplicationsViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
		{
            AttachCommand();
		}

        /// <summary>
        /// Materialize a View User control for current viewmodel
        /// </summary>
        /// <returns>View</returns>
        public override UserControl CreateView()
        {
            // Shows the blank welcome view in place of a dedicated view for this section.
            return new BlankWelcomeView();
        }

        private void AttachCommand()
        {
        }
    }
}

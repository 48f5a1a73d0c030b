/*
 * Supplies a placeholder navigation entry for this virtualization area: it is built from the
 * parent navigation object and always shows the blank welcome view.
 */
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Virtualization;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Model.Validation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [AutoNotifyPropertyChanged]
    public class VFilerDRViewModel : BaseNavigationViewModel
    {
        public VFilerDRViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            AttachCommand();
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            // Create and return your user control
            return new BlankWelcomeView();
        }

        /// <summary>
        /// The constructor calls this method, but it has no body, so construction does nothing
        /// beyond the base class setup.
        /// </summary>
        private void AttachCommand()
        {
        }
    }
}

/*
 * Options section navigation model: the constructor calls an empty AttachCommand, so the class
 * declares no commands of its own, and the view it supplies is a blank welcome page.
 */
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.Core.Aspects;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class OptionsNavigationViewModel : BaseNavigationViewModel
    {
        public OptionsNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            AttachCommand();
        }

        /// <summary>
        /// Each call creates a new view instance.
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

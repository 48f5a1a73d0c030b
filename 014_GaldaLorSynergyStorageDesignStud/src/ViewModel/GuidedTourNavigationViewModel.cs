using System.Windows;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    /// <summary>
    /// Provides the navigation view model for hardware configuration page during a guided tour.
    /// </summary>
    public class GuidedTourNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GuidedTourNavigationViewModel"/> class.
        /// </summary>
        /// <param name="parentViewModel">The parent view model.</param>
        public GuidedTourNavigationViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
        {
            // The command hook is called from the constructor but attaches nothing, so this view
            // model exposes no commands of its own.
            AttachCommand();
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        /// <returns></returns>
        public override System.Windows.Controls.UserControl CreateView()
        {
            // The guided tour shows only a blank page here, and no welcome-view override is
            // declared in this class.
            return new BlankWelcomeView();
        }

        #region Private methods
        /// <summary>
        /// Attaches the command.
        /// </summary>
        private void AttachCommand()
        {

        }
        #endregion
    }
}

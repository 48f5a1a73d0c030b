/*
 * Exposes a fixed welcome message and a visibility value for WPF binding. Setting the visibility
 * raises a property-change notification, so a bound view updates.
 */
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    /// <summary>
    /// The aspect adds change notification; this build does not weave, so IsVisible's setter
    /// raises it through WelcomeViewModel.Notification.cs.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class WelcomeViewModel
    {
        #region Public properties
        /// <summary>
        /// Read-only with no notification, because the text never changes after construction.
        /// </summary>
        public string WelcomeText { get { return welcomeText; } }
        public Visibility IsVisible
        {
            get { return isVisible; }
            // Notifies on every assignment, even when the new value equals the old one.
            set { isVisible = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsVisible"); }
        }
        #endregion // Public properties

        #region Private vars
        /// <summary>
        /// Starts as Visibility.Visible, the enum's default value, until the setter runs.
        /// </summary>
        private Visibility isVisible;

        /// <summary>
        /// The two NewLine values leave a blank line between the two paragraphs.
        /// </summary>
        private string welcomeText =  "Requirements Workbench allows you to collect information about your customer's environment as it pertains to the sales opportunity. " +
            "This information can be maintained and updated throughout the sales opportunity and then passed along to your post-sales counterpart to begin the implementation phase." + 
            System.Environment.NewLine + System.Environment.NewLine + "To begin using Requirements Workbench, click the ‘Add Requirement’ icon in the upper-right corner of the Requirements list. " +
            "Then, select an application to specify the requirements for this opportunity.";
        #endregion // Private vars

    } // end class
}

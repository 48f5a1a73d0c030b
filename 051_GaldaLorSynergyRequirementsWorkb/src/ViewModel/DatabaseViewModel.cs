/*
 * Builds the view model for a database requirement. The base class receives the requirement and
 * its name checker, three child view models share the requirement's application-specific
 * requirements, and a notes view model gets the whole requirement. The children are created once
 * in the constructor and exposed for binding. A visibility property decides whether the
 * performance pane shows.
 */
using System.Windows;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;


namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel
{
    public partial class DatabaseViewModel : BaseViewModel
    {
        #region Constructors

        /// <summary>
        /// The base constructor runs before the children are built, and each child gets this
        /// instance as its second argument.
        /// </summary>
        public DatabaseViewModel(Requirement requirement, ICheckRequirementName checkRequirementName)
            : base(requirement, checkRequirementName)
        {
            DatabaseApplicationInfoViewModel =
                new DatabaseApplicationInfoViewModel(requirement.ApplicationSpecificRequirements, this);
            DatabasePerformanceViewModel =
                new DatabasePerformanceViewModel(requirement.ApplicationSpecificRequirements, this);
            DatabaseSizeViewModel = new DatabaseSizeViewModel(requirement.ApplicationSpecificRequirements, this);
            NotesViewModel = new NotesViewModel(requirement, checkRequirementName);
        }

        #endregion

        #region Properties

        public DatabaseApplicationInfoViewModel DatabaseApplicationInfoViewModel { get; private set; }

        public DatabaseSizeViewModel DatabaseSizeViewModel { get; private set; }

        public DatabasePerformanceViewModel DatabasePerformanceViewModel { get; private set; }

        public NotesViewModel NotesViewModel { get; private set; }

        public Visibility DatabasePerformanceViewVisibility
        {
            get { return databasePerformanceViewVisibility; }
            // Notifies even when the value is unchanged. The cast through object is checked only
            // at run time, so this instance must implement IHaveOnPropertyChangedMethod or the set
            // throws InvalidCastException.
            set
            {
                // The Basic/Advanced switch sets this; the performance pane's binding follows the notice.
                databasePerformanceViewVisibility = value;
                ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("DatabasePerformanceViewVisibility");
            }
        }

        /// <summary>
        /// Defaults to Visibility.Visible, the enum's zero value, so the performance pane shows
        /// until the setter is called.
        /// </summary>
        private Visibility databasePerformanceViewVisibility;

        #endregion
    }
}

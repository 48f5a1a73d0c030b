/*
 * Builds the view model for a virtual desktop requirement from three child view models: an info
 * model fed the requirement's application-specific data and this parent, an initially empty
 * observable list of parameter models, and a notes model sharing the requirement and name checker
 * with the base class.
 */
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel
{
    [AutoNotifyPropertyChangedAttribute]
    public partial class VirtualDesktopViewModel : BaseViewModel, IHaveOnPropertyChangedMethod
    {
        public VirtualDesktopViewModel(Requirement requirement, ICheckRequirementName checkRequirementName)
            : base(requirement, checkRequirementName)
        {
            this.VirtualDesktopApplicationParametersViewModels = new ObservableCollection<VirtualDesktopApplicationParamentersViewModel>();
            // The parameter collection is assigned on the line before, so it is already non-null
            // if the info view model reads it through this parent.
            this.VirtualDesktopApplicationInfoViewModel = new VirtualDesktopApplicationInfoViewModel(requirement.ApplicationSpecificRequirements, this);
            this.NotesViewModel = new NotesViewModel(requirement, checkRequirementName);
        }

        public VirtualDesktopApplicationInfoViewModel VirtualDesktopApplicationInfoViewModel { get; private set; }

        /// <summary>
        /// Starts empty; being an ObservableCollection, it notifies bound views when items are
        /// added or removed.
        /// </summary>
        public ObservableCollection<VirtualDesktopApplicationParamentersViewModel> VirtualDesktopApplicationParametersViewModels { get; private set; }

        public NotesViewModel NotesViewModel { get; private set; }
    }
}

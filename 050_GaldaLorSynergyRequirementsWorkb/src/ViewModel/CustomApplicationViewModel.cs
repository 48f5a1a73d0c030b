/*
 * Builds the view model for a custom-application requirement on top of BaseViewModel, creating its
 * three child view models once in the constructor from the same requirement.
 */
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class CustomApplicationViewModel : BaseViewModel
    {
        public CustomApplicationViewModel( Requirement requirement, ICheckRequirementName checkRequirementName )
            : base( requirement, checkRequirementName )
        {
            // Starts empty; the setter is private, so only this class can replace the collection.
            CustomApplicationParametersViewModels = new ObservableCollection<CustomApplicationParametersViewModel>();
            // The info view model receives the requirement's application-specific data plus this
            // instance as its parent.
            CustomApplicationInfoViewModel = new CustomApplicationInfoViewModel( requirement.ApplicationSpecificRequirements, this );

            NotesViewModel = new NotesViewModel( requirement, checkRequirementName );
        }

        public CustomApplicationInfoViewModel CustomApplicationInfoViewModel { get; private set; }
        public ObservableCollection<CustomApplicationParametersViewModel> CustomApplicationParametersViewModels { get; private set; }
        public NotesViewModel NotesViewModel { get; private set; }
    }
}

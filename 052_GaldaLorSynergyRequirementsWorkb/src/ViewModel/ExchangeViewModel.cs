/*
 * Builds the view model for one requirement, passing the requirement and name checker to the base
 * class and creating child view models for its info, parameters and notes.
 */
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.ViewModel
{
    public class ExchangeViewModel : BaseViewModel
    {
        public ExchangeApplicationInfoViewModel ExchangeApplicationInfoViewModel { get; private set; }

        public ObservableCollection<ExchangeApplicationParametersViewModel> ExchangeApplicationParametersViewModels { get; private set; }

        public NotesViewModel NotesViewModel { get; private set; }

        public ExchangeViewModel(Requirement requirement, ICheckRequirementName checkRequirementName) : base(requirement, checkRequirementName)
        {
            // Created before the info view model is handed a reference to this instance.
            ExchangeApplicationParametersViewModels = new ObservableCollection<ExchangeApplicationParametersViewModel>();
            // Gets only the requirement's application-specific part, plus this parent view model.
            ExchangeApplicationInfoViewModel = new ExchangeApplicationInfoViewModel(requirement.ApplicationSpecificRequirements, this);
            NotesViewModel = new NotesViewModel(requirement, checkRequirementName);
        }
    }
}

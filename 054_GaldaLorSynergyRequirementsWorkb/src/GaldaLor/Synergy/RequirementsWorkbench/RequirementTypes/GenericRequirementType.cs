/*
 * Registers a requirement type with MEF, both under the plain IRequirementsType contract and under
 * the contract name "LastResort". It builds a default editing view for a requirement, with a
 * DefaultApplicationViewModel over that requirement and its name checker as data context.
 */
using System.ComponentModel.Composition;
using System.Resources;
using System.Windows.Controls;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Plugin.View;

namespace GaldaLor.Synergy.RequirementsWorkbench.RequirementTypes
{
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    [Export(typeof(IRequirementsType))]
    [Export("LastResort", typeof(IRequirementsType))]
    public class GenericRequirementType : IRequirementsType
    {
        public string RequirementTypeIdentifier            
        {
            // The identifier comes from the localized resources, so it follows the resource file
            // and not a constant in code.
            get { return Resources.GenericRequirementsTypeIdentifier; }
        }

        public UserControl CreateRequirementEditingView(Requirement requirement, ICheckRequirementName checkRequirementName)
        {
            // Each call creates a new view and view model, so no editing state is shared between
            // requirements.
            return new DefaultApplicationView() { DataContext = new DefaultApplicationViewModel(requirement, checkRequirementName) };
        }
    }
}

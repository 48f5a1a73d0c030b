/*
 * Plugs a custom-application requirement type into a MEF-composed host. It is exported under both
 * the contract name "Custom Application" and the plain IRequirementsType contract. It supplies an
 * identifier string from resources and builds an editing view bound to a new view model for a
 * given requirement.
 */
using GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.View;
using GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;
using System.ComponentModel.Composition;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.RequirementTypes
{
    [Export("Custom Application", typeof(IRequirementsType))]
    [Export(typeof(IRequirementsType))]
    public class CustomAppRequirementType : IRequirementsType
    {
        public string RequirementTypeIdentifier
        {
            get { return Resources.Properties.Resources.CustomAppRequirementsTypeIdentifier; }
        }

        /// <summary>
        /// Creates view
        /// </summary>
        public System.Windows.Controls.UserControl CreateRequirementEditingView(Requirement requirement, ICheckRequirementName checkRequirementName)
        {
            // Each call builds a new view and a new view model, which wraps the given requirement
            // and name checker.
            CustomApplicationView CustomApplicationView = new CustomApplicationView();
            CustomApplicationView.DataContext = new CustomApplicationViewModel(requirement, checkRequirementName);
            return CustomApplicationView;
        }

        private CustomApplicationView CustomApplicationView { get; set; }
    }
}

/*
 * Supplies the database requirement type to MEF importers, giving its resource-backed identifier
 * and building an editing view for a requirement, with the view model that view is bound to.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.View;
using GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.ViewModel;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.RequirementTypes
{
    /// <summary>
    /// Exported twice: once for plain IRequirementsType imports and once under the contract name
    /// "Database", so it can also be picked out by name.
    /// </summary>
    [Export(typeof(IRequirementsType))]
    [Export("Database", typeof(IRequirementsType))]
    public class DatabaseRequirementType : IRequirementsType
    {
        private DatabaseView DatabaseView { get; set; }

        public string RequirementTypeIdentifier
        {
            get { return Resources.Properties.Resources.DatabaseRequirementsTypeIdentifier; }
        }

        public UserControl CreateRequirementEditingView(Requirement requirement, ICheckRequirementName checkRequirementName)
        {
            // Each call builds a new view and view model, so separate requirements never share
            // editing state.
            return new DatabaseView {DataContext = new DatabaseViewModel(requirement, checkRequirementName)};
        }
    }
}

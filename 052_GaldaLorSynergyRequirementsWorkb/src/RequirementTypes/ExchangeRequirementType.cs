namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.RequirementTypes
{
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.View;
    using GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.ViewModel;
    using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    /// <summary>
    /// Exported twice so MEF can supply it both to imports of every IRequirementsType and to
    /// imports asking for the "Exchange" contract name by itself.
    /// </summary>
    [Export(typeof (IRequirementsType))]
    [Export("Exchange", typeof (IRequirementsType))]
    public class ExchangeRequirementType : IRequirementsType
    {
        // The following are the properties that must/should be provided by any classes that implement IRequirementsType
        public ExchangeView ExchangeView { get; set; }

        public string RequirementTypeIdentifier
        {
            // The identifier comes from the shared resources, so changing its text there changes
            // the identifier for this type.
            get { return Resources.ExchangeRequirementsTypeIdentifier; }
        }

        // This method creates a requirement editing window of the right kind for the Types of requirements
        // managed by the implementing class
        public UserControl CreateRequirementEditingView(Requirement requirement, ICheckRequirementName checkRequirementName)
        {
            // Each call builds a new view and view model, so every requirement edited gets its own
            // instance with its own name check.
            var exchangeView = new ExchangeView {DataContext = new ExchangeViewModel(requirement, checkRequirementName)};
            return exchangeView;
        }
    }
}

using System.ComponentModel.Composition;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.View;
using GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.ViewModel;
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.RequirementTypes
{
    using GaldaLor.Synergy.RequirementsWorkbench.Resources.Properties;

    /// <summary>
    /// the class that joins together the CIFS type requirement specification components together,
    /// namely the CIFSViewModel, CIFSApplicationInfoViewModel, CIFSApplicationParametersViewModel 
    /// and CIFSView objects in an MVVM type of architecture
    /// </summary>
    [Export(typeof(IRequirementsType))]
    [Export("CIFS", typeof(IRequirementsType))]
    public class CIFSRequirementType : IRequirementsType
    {
        /// <summary>
        /// This property is never assigned here; the view handed out comes from
        /// CreateRequirementEditingView instead.
        /// </summary>
        private CIFSView CIFSView { get; set; }

        /// <summary>
        /// Unique identifier defined as a resource string for this type of requirement
        /// </summary>
        public string RequirementTypeIdentifier
        {
            get
            {
                // The identifier is read from resources on every get, so it stays the same for
                // every instance of this type.
                return Resources.CIFSRequirementsTypeIdentifier;
            }
        }

        /// <summary>
        /// creates an instance of the view that is used to edit requirement, given a
        /// requirement and the interface to check if a given name can be used for the 
        /// new requirement
        /// </summary>
        /// <param name="requirement"></param>
        /// <param name="checkRequirementName"></param>
        public UserControl CreateRequirementEditingView(Requirement requirement,
            ICheckRequirementName checkRequirementName)
        {
            // Each call builds a new view with its own view model, so editors opened for different
            // requirements share no state.
            var cifsView = new CIFSView
            {
                DataContext = new CIFSViewModel(requirement, checkRequirementName)
            };
            return cifsView;
        }
    }
}

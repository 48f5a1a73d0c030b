using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.AccessControls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    /// <summary>
    /// ExportPolicyDetails class defines the view model logic for NFSExportPolicyDetailsView
    /// </summary>
    public class NFSExportPolicyDetailsViewModel : EditorViewModelBase
    {
        private ScenarioModel model;
        
        /// <summary>
        /// Gets or sets the NFSExportVolumes ObservableCollection.
        /// </summary>        
        public ObservableCollection<NFSExportVolumeViewModel> NFSExportVolumes
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the Export Policy to which the volume should be exported to.
        /// </summary> 
        public ExportPolicy ExportPolicy
        {
            get;
            private set;
        }
       
        /// <summary>
        /// Intialize constructor for the ExportPolicyDetails class.
        /// </summary>
        /// <param name="nfsExportPolicy">an instance of export policy for which the NFS export rules need to be defined</param>
        /// <param name="scenarioModel">an instance of ScenarioModel</param>
        public NFSExportPolicyDetailsViewModel(ExportPolicy nfsExportPolicy, ScenarioModel scenarioModel)
        {
            this.ObjectTitle = "NFS Export Policy Details";
            this.model = scenarioModel;
            // The policy being edited is both the base EditingObject and the exposed ExportPolicy,
            // so edits through either reach the same object.
            this.EditingObject = this.ExportPolicy = nfsExportPolicy;
            this.NFSExportVolumes = new ObservableCollection<NFSExportVolumeViewModel>();
            // Volumes are captured once at construction; volumes added to the VServer later do not
            // appear until a new view model is built.
            this.SetUpVolumes();
        }

        #region Helper methods

        /// <summary>
        /// Adds the flexible volumes of the export policy's VServer to NFSExportVolumes ObservableCollection
        /// </summary>
        private void SetUpVolumes()
        {
            // Only flexvol constituents are listed; volumes of any other role cannot be given an
            // export rule here. Throws if the policy has no VServer.
            this.ExportPolicy.VServer.Volumes.Where(vol => vol.ConstituentRole == ConstituentRoleType.NotConstituent).ToList().ForEach(vol =>
            {
                this.NFSExportVolumes.Add(new NFSExportVolumeViewModel(vol, this.ExportPolicy));
            });
        } 

        #endregion

        #region EditorViewModelBase overrides
        /// <summary>
        /// Overrides the base class CreateView to supply the NFSExportPolicyDetailsView 
        /// for editing and adding Export policies for NFS volumes.
        /// </summary>
        public override UserControl CreateView()
        {
            return new NFSExportPolicyDetailsView();
        }
        #endregion
    }
}

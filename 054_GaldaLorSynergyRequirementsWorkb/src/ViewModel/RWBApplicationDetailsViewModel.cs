/*
 * Keeps a detail pane's Apply, Cancel and Revert buttons in step with a requirement's edit state,
 * and reports button clicks to listeners through events. The constructor takes a deep copy of the
 * requirement, sets the initial button visibilities and wires the three commands. Apply and Revert
 * raise ApplyRevertChanges with that copy, an apply flag and a running Apply count, while Cancel
 * raises CancelDetails with the copy. The owner calls ShowHideApplyRevertButtons as edits change,
 * and the extension methods copy selected values from a newer requirement or view model onto an
 * existing one.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
    public static class RequirementViewModelExtensionMethod
    {
        public static void Update(this RequirementViewModel oldRequirementViewModel,
            RequirementViewModel newRequirementViewModel)
        {
            oldRequirementViewModel.ApplicationName = newRequirementViewModel.ApplicationName;
            oldRequirementViewModel.UniqueApplicationName = newRequirementViewModel.UniqueApplicationName;
            // The icon follows the notes of the requirement this view model already holds, not the
            // new one: null or empty notes give Hidden, which in WPF keeps the icon's layout space
            // where Collapsed would remove it.
            oldRequirementViewModel.NotesIcon = oldRequirementViewModel.Requirement.Notes != null 
                                                && oldRequirementViewModel.Requirement.Notes.Length > 0
                ? Visibility.Visible
                : Visibility.Hidden;
        }

        public static void Update(this Requirement oldRequirement, Requirement newRequirement)
        {
            oldRequirement.ApplicationSpecificRequirements = newRequirement.ApplicationSpecificRequirements;
            oldRequirement.Notes = newRequirement.Notes;
        }
    }

    [AutoNotifyPropertyChanged]
    public partial class RWBApplicationDetailsViewModel
    {
        #region events
        public event ApplyRevertChangesDelegate ApplyRevertChanges;
        public event CancelDetailsDelegate CancelDetails;

        #endregion events

        private Requirement requirement;
        private bool isNewRequirement;
        /// <summary>
        /// Counts Apply clicks for the life of this view model and is never reset, so Revert also
        /// reports how many applies came before it.
        /// </summary>
        private int applyButtonClickedCount;
        /// <summary>
        /// Deep copy taken at construction; every event hands out this snapshot rather than the
        /// live requirement.
        /// </summary>
        private Requirement appliedRequirement;
        private Visibility isVisible, applyButtonVisibility, cancelButtonVisibility, revertButtonVisibility;

        public RWBApplicationDetailsViewModel(Requirement requirement, bool isNewRequirement)
        {
            this.requirement = requirement;
            this.isNewRequirement = isNewRequirement;
            // The copy is made before the buttons and commands are set up, so it reflects the
            // requirement exactly as it was passed in.
            appliedRequirement = CopyRequirement(requirement);
            ChangeButtonVisiiblity();
            AttachCommands();
        }

        /// <summary>
        /// A new requirement starts with Apply and Cancel shown; an existing one starts with every
        /// button collapsed until ShowHideApplyRevertButtons reports changes.
        /// </summary>
        private void ChangeButtonVisiiblity()
        {
            ApplyButtonVisibility = isNewRequirement ? Visibility.Visible : Visibility.Collapsed;
            CancelButtonVisibility = isNewRequirement ? Visibility.Visible : Visibility.Collapsed;
            RevertButtonVisibility = Visibility.Collapsed;
        }

        private void AttachCommands()
        {
            ApplyCommand = new ComposableCommand(Apply);
            CancelCommand = new ComposableCommand(Cancel);
            RevertCommand = new ComposableCommand(Revert);
        }

        /// <summary>
        /// IsVisible
        /// </summary>
        public Visibility IsVisible
        {
            get { return isVisible; }
            // Raising the notification through IHaveOnPropertyChangedMethod is what makes bound
            // views pick up the new visibility.
            set { isVisible = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsVisible"); }
        }

        /// <summary>
        /// CurrentApplicationView
        /// </summary>
        public System.Windows.Controls.UserControl CurrentApplicationView { get; set; }

        public Visibility ApplyButtonVisibility
        {
            get { return applyButtonVisibility; }
            private set { applyButtonVisibility = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ApplyButtonVisibility"); }
        }

        public Visibility CancelButtonVisibility
        {
            get { return cancelButtonVisibility; }
            private set { cancelButtonVisibility = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CancelButtonVisibility"); }
        }

        public Visibility RevertButtonVisibility
        {
            get { return revertButtonVisibility; }
            private set { revertButtonVisibility = value; ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("RevertButtonVisibility"); }
        }

        public ComposableCommand ApplyCommand { get; private set; }

        public ComposableCommand CancelCommand { get; private set; }

        public ComposableCommand RevertCommand { get; private set; }


        private void Apply()
        {
            applyButtonClickedCount++;
            // After the first Apply, Cancel stays hidden unless ShowHideApplyRevertButtons is
            // later called with isNewRequirement true.
            CancelButtonVisibility = Visibility.Collapsed;
            ApplyRevert(true);
        }


        private void Cancel()
        {
            CancelDetails?.Invoke(appliedRequirement);
        }

        private void Revert()
        {
            ApplyRevert(false);
        }

        /// <summary>
        /// Example: Apply clicked twice, then Revert, raises (copy, false, 2).
        /// </summary>
        public void ApplyRevert(bool apply)
        {
            ApplyRevertChanges?.Invoke(appliedRequirement, apply, applyButtonClickedCount);
        }

        /// <summary>
        /// The isNewRequirement argument replaces the stored flag, so later calls decide the
        /// buttons' state.
        /// </summary>
        public void ShowHideApplyRevertButtons(bool hasChanges, bool isNewRequirement)
        {
            this.isNewRequirement = isNewRequirement;
            // Example: hasChanges false and isNewRequirement false gives Apply Collapsed and,
            // through the else branch, Revert Collapsed.
            ApplyButtonVisibility = hasChanges || this.isNewRequirement ? Visibility.Visible : Visibility.Collapsed;
            // For a new requirement Revert visibility is left as it was, since there is nothing to
            // revert to.
            if (this.isNewRequirement)
            {
                CancelButtonVisibility = Visibility.Visible;
            }
            else
            {
                RevertButtonVisibility = hasChanges ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Round-trips the object through BinaryFormatter to get an independent graph; Requirement
        /// and everything it references must be serializable or Serialize throws
        /// SerializationException.
        /// </summary>
        private Requirement CopyRequirement(Requirement requirement)
        {
            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();

            using (stream)
            {
                formatter.Serialize(stream, requirement);
                // Serialize leaves the stream position at the end, so without rewinding
                // Deserialize would find no data to read.
                stream.Seek(0, SeekOrigin.Begin);
                return (Requirement)formatter.Deserialize(stream);
            }
        }
    }
}

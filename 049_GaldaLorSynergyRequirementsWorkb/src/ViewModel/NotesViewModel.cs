/*
 * Exposes a requirement's Notes to the view, writing each edit straight into the Requirement. Each
 * edit also updates the shared ICheckRequirementName object's AskforSave flag and its NotesIcon
 * visibility.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;
using System.Windows;

namespace GaldaLor.Synergy.RequirementsWorkbench.Common.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class NotesViewModel
        {
            private Requirement requirement;
            private ICheckRequirementName requirementViewModel;
            private string orignalNotes;

            public NotesViewModel(Requirement requirement, ICheckRequirementName checkRequirement)
            {
                this.requirement = requirement;
                requirementViewModel = checkRequirement;
                // Null notes are stored as empty, so clearing the text back to "" later counts as
                // unchanged.
                orignalNotes = requirement.Notes == null ? string.Empty : string.Copy(requirement.Notes);
            }

            public string Notes
            {
                get { return requirement.Notes; }
                set
                {
                    requirementViewModel.AskforSave = false;
                    requirement.Notes = value;
                    requirementViewModel.NotesIcon = !string.IsNullOrEmpty(value) ? Visibility.Visible : Visibility.Hidden;
                    // Setting null when orignalNotes is "" still gives a nonzero Compare, because
                    // null sorts before every string, so AskforSave becomes true.
                    if (string.Compare(orignalNotes, value) != 0)
                    {
                        requirementViewModel.AskforSave = true;
                    }
                }
            }
        }
}

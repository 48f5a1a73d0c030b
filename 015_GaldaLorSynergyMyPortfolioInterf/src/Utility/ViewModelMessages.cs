/*
 * Names the messages that view models pass to each other. They cover requests to open dialog
 * boxes, selection and deletion of projects, scenarios and attachments, import, export and
 * duplication requests, and project size, save and count updates.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    public enum ViewModelMessages{
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting or reordering a
        /// member changes the numbers of every member after it.
        /// </summary>
        OpenAddProjectDialogBox,
        OpenAddScenarioDialogBox,
        OpenImportScenarioDialogBox,
        OpenAddAttachmentDialogBox,
        NewAttachmentAdded,
        ProjectSelected,
        ProjectDeleted,
        ScenarioSelected,
        LoadScenario,
        ScenarioDeleted,
        AttachmentSelected,
        AttachmentOpened,
        AttachmentDeleted,
        AttachmentChecked,
        NotificationMessage,
        ShowProjectDetail,
        OpenEditScenarioDialogBox,
        DuplicateScenario,
        ExportScenario,
        ExportProject,
        ImportProject,
        OpenScenarioWindowWithPluginView,
        ExpandAllProjects,
        ProjectSizeUpdated,
        ProjectSaved,
        ProjectCountChanged,
    }
}

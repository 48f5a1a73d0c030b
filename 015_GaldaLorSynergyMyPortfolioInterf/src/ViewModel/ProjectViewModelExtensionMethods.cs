/*
 * Applies an edited copy of a project onto the existing view model in place. It overwrites the
 * name, business name and project fields. It then repoints attachments that sit directly in the
 * folder named after the old project name to a folder named after the new name.
 */
using System;
using System.IO;
using System.Linq;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    public static class ProjectViewModelExtensionMethods
    {
        public static void Update(this ProjectViewModel oldProjectViewModel, ProjectViewModel newProjectViewModel, String myPortfolioAttachmentsFolderPath)
        {
            // The old name is captured before being overwritten, because it names the folder that
            // the current attachments live in.
            String projectNameInModel = oldProjectViewModel.Name;
            oldProjectViewModel.Name = newProjectViewModel.Name;
            oldProjectViewModel.BusinessName = newProjectViewModel.BusinessName;
            oldProjectViewModel.Project.Customer = newProjectViewModel.Project.Customer;
            oldProjectViewModel.Project.SalesOrderNumber = newProjectViewModel.Project.SalesOrderNumber;
            oldProjectViewModel.Project.OpportunityID = newProjectViewModel.Project.OpportunityID;
            oldProjectViewModel.Project.ImplementationDate = newProjectViewModel.Project.ImplementationDate;
            oldProjectViewModel.Project.GoLiveDate = newProjectViewModel.Project.GoLiveDate;
            oldProjectViewModel.Project.PSAProjectNumber = newProjectViewModel.Project.PSAProjectNumber;
            oldProjectViewModel.Project.Notes = newProjectViewModel.Project.Notes;
            oldProjectViewModel.Project.Version = oldProjectViewModel.Project.Version;
            oldProjectViewModel.Project.PublishedDate = oldProjectViewModel.Project.PublishedDate;
            oldProjectViewModel.Project.PublisherName = oldProjectViewModel.Project.PublisherName;
            // For example, attachments folder C:\Att with old name Alpha gives C:\Att\Alpha.
            String defaultDirectoryPath = Path.Combine(myPortfolioAttachmentsFolderPath, projectNameInModel);
            oldProjectViewModel.Project.Attachments.ToList().ForEach((attachment) =>
                                                                        {
                                                                            String attachmentfileName = Path.GetFileName(attachment.FilePath);
                                                                            String directoryPath = Path.GetDirectoryName(attachment.FilePath);
                                                                            // Drops the last folder segment, so C:\Att\Alpha
                                                                            // becomes C:\Att, the parent that the new
                                                                            // project-name folder is joined onto.
                                                                            String myPortfolioAttachmentDirectory = directoryPath.Substring(0, directoryPath.LastIndexOf(Path.DirectorySeparatorChar));
                                                                            // Only attachments whose folder equals the old
                                                                            // default folder, by exact string comparison, are
                                                                            // repointed. For example, C:\Att\Alpha\spec.pdf
                                                                            // renamed to Beta becomes C:\Att\Beta\spec.pdf,
                                                                            // while files elsewhere keep their path.
                                                                            if (defaultDirectoryPath.Equals(directoryPath))
                                                                            {
                                                                                String newFileDirectory = Path.Combine(myPortfolioAttachmentDirectory, newProjectViewModel.Name, attachmentfileName);
                                                                                // Only the stored path string changes here, and
                                                                                // nothing on disk is moved by this method.
                                                                                attachment.FilePath = newFileDirectory;
                                                                            }
                                                                        });
        }
    }
}

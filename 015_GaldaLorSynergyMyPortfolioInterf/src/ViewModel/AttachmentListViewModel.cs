/*
 * Backs a dialog that lists a project's attachments as checkboxes so the user can pick some to
 * add. The constructor wraps each project attachment in a new AttachmentViewModel, sets the
 * starting check state, and registers two handlers with the Mediator for the AttachmentChecked
 * message. Those handlers refresh TotalSize and keep IsSelectAllChecked in step with the single
 * checkboxes, while the IsSelectAllChecked setter pushes its value back onto the items. The add
 * and cancel commands record whether anything was chosen, set IsClosed and run the dialog commands
 * set from outside.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class AttachmentListViewModel
    {
        private ProjectViewModel projectViewModel;

        public AttachmentListViewModel(ProjectViewModel selectedProject, bool projectInitiate)
        {
            // IsClosed starts true; only the add command, cancel on an empty list, or the public
            // setter clear it.
            isClosed = true;
            projectViewModel = selectedProject;
            AttachmentViewModels = new ObservableCollection<AttachmentViewModel>(projectViewModel.Attachments.Select(avm => new AttachmentViewModel(avm.Attachment, selectedProject)));
            ShowHideControls();

            // A new project starts with nothing selected; otherwise the check state is rebuilt
            // from the project's own attachment list.
            if (projectInitiate)
                AttachmentViewModels.ToList().ForEach(avm => avm.IsSelected = false);
            else
                CheckAttachementsSelected();
            AttachCommands();
            Mediator.Instance.Register(x => NotifyTotalSizeChanged(), ViewModelMessages.AttachmentChecked);
            Mediator.Instance.Register(x => NotifySelectAllChanged(), ViewModelMessages.AttachmentChecked);
        }

        #region Methods

        private void ShowHideControls()
        {
            AttachmentViewModels.ToList().ForEach(avm =>
            {
                avm.AttachmentCheckBoxVisibility = Visibility.Visible;
                avm.DeleteAttachmentVisibility = Visibility.Collapsed;
            });
        }

        private void AttachCommands()
        {
            AddAttachmentButtonCommand = new ComposableCommand(AddAttachmentButtonPressed);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }

        /// <summary>
        /// Only items whose file exists on disk are changed; items with a missing file keep their
        /// current check state.
        /// </summary>
        private void CheckAttachementsSelected(bool projectInitiate)
        {
            AttachmentViewModels.ToList().ForEach(avm =>
            {
                if (File.Exists(avm.Attachment.FilePath))
                    avm.AttachmentChecked = projectInitiate || IsSelectAllChecked;
            });
        }

        /// <summary>
        /// Select-all starts on only when the project has at least one attachment and the list
        /// holds exactly that many. Setting the property also pushes the value to every item whose
        /// file exists. When select-all is off, that push first unchecks those items, then each
        /// item whose GUID matches a project attachment is checked and counted into lastCount.
        /// </summary>
        private void CheckAttachementsSelected()
        {
            var attachmentsCount = projectViewModel.Project.Attachments.ToList().Count;
            IsSelectAllChecked = attachmentsCount != 0 && AttachmentViewModels.ToList().Count == attachmentsCount;
            if (!IsSelectAllChecked)
            {
                projectViewModel.Project.Attachments.ToList().ForEach(pvm =>
                {
                    AttachmentViewModels.ToList().ForEach(avm =>
                    {
                        if (avm.Attachment.GUID == pvm.GUID)
                        {
                            avm.AttachmentChecked = true;
                            lastCount++;
                        }
                    });
                });

            }
            else
                lastCount = AttachmentViewModels.ToList().Count;
        }

        private void AddAttachmentButtonPressed()
        {
            // True when at least one item is checked.
            isAttachmentSelected = AttachmentViewModels.Where(avm => avm.AttachmentChecked).FirstOrDefault() != null;
            IsClosed = false;
            CloseAddCustomerDialogBox();
        }

        private void CancelButtonPressed()
        {
            isAttachmentSelected = false;
            // On cancel, IsClosed is cleared only when the list is empty.
            if (AttachmentViewModels.Count() == 0)
            {
                IsClosed = false;
            }
            // Both dialog commands are optional; the cancel command runs before the close command.
            if (CancelDialogBox != null)
            {
                CancelDialogBox.Execute(null);
            }
            CloseAddCustomerDialogBox();
        }

        private void CloseAddCustomerDialogBox()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        private void NotifyTotalSizeChanged()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalSize");
        }

        /// <summary>
        /// Runs on each AttachmentChecked message. Example: 4 items all checked, lastCount 4; the
        /// user unchecks one, so counter is 3, which is below 4 and equals 4 - 1. Select-all then
        /// turns off without clearing the other three.
        /// </summary>
        private void NotifySelectAllChanged()
        {
            var attachmentsCount = AttachmentViewModels.ToList().Count;
            int counter = 0;
            AttachmentViewModels.ToList().ForEach(avm =>
                {
                    if (avm.AttachmentChecked)
                    {
                        counter++;
                    }
                });

            // With an empty list, counter and count are both 0, so select-all is switched on.
            if (!IsSelectAllChecked && attachmentsCount == counter)
                IsSelectAllChecked = true;
            else if (IsSelectAllChecked && (counter < lastCount) && (counter == attachmentsCount - 1))
            {
                isManualUncheck = true;
                IsSelectAllChecked = false;
            }

            lastCount = counter;
        }

        #endregion Methods

        #region Properties
        /// <summary>
        /// Number of checked items at the last notification, used to spot a single uncheck.
        /// </summary>
        private int lastCount;
        /// <summary>
        /// Set just before select-all is cleared by a single uncheck, so the setter skips pushing
        /// false onto every item; the setter resets it.
        /// </summary>
        private bool isManualUncheck = false;
        public ObservableCollection<AttachmentViewModel> AttachmentViewModels { get; set; }

        private bool isSelectAllChecked;
        public bool IsSelectAllChecked
        {
            get { return isSelectAllChecked; }
            set
            {
                isSelectAllChecked = value;
                // Unless a single uncheck caused this change, every item with an existing file
                // takes the new value.
                if (!isManualUncheck)
                    CheckAttachementsSelected(value);
                isManualUncheck = false;
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsSelectAllChecked");
            }
        }

        public string TotalSize
        {
            get
            {
                long totalSizeInBytes = 0;

                // Sums SizeInByte over checked items whose file still exists, then formats the
                // byte count as text.
                AttachmentViewModels.Where(avm => avm.AttachmentChecked).ToList().ForEach(avm =>
                    {
                        if (System.IO.File.Exists(avm.Attachment.FilePath))
                        {
                            totalSizeInBytes = totalSizeInBytes + avm.Attachment.SizeInByte;
                        }
                    }
                    );
                return FileSizeFormater.FormatByteToString(totalSizeInBytes);
            }
        }

        private bool isAttachmentSelected;
        public bool IsAttachmentSelected
        {
            get { return isAttachmentSelected; }
        }

        private bool isClosed;

        public bool IsClosed
        {
            get { return isClosed; }
            set { isClosed = value; }
        }

        /// <summary>
        /// Set from outside; each is run only when it is not null.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        public ComposableCommand CancelDialogBox { get; set; }

        #endregion Properties

        #region Commands

        public ComposableCommand AddAttachmentButtonCommand { get; private set; }
        public ComposableCommand CancelButtonCommand { get; private set; }

        #endregion Commands
    }
}

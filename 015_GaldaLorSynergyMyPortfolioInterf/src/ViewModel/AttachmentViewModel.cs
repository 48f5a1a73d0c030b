/*
 * Wraps one Attachment for display inside a project, deriving a shortened name, a formatted size,
 * a file icon, a tooltip and an enabled flag from the model and from whether its file exists on
 * disk. Selection and check state are passed on through Mediator.Instance with ViewModelMessages,
 * and selecting an attachment also selects its parent ProjectViewModel. Opening, revealing in
 * Explorer and the icon each check the disk again when used, while the tooltip and IsEnabled come
 * from one check in the constructor. Deleting only sends a message carrying this view model.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// Its Model is the Attachment class
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class AttachmentViewModel
    {
        /// <summary>
        /// The model is set once in the constructor; the name, path, size and selection state are
        /// all read from it.
        /// </summary>
        private readonly Attachment attachment;

        private ProjectViewModel parentViewModel;

        private bool attachmentChecked;

        private string attachementToolTip;

        private bool isEnabled;

        /// <summary>
        /// These three commands are created in the constructor and bound to DeleteButtonPressed,
        /// OpenAttacement and ShowInFolder.
        /// </summary>
        private ComposableCommand deleteCommand, openAttachmentCommand, showInFolderCommand;

        private Visibility attachmentCheckBoxVisibility;

        private Visibility deleteAttachmentVisibility;

        public ProjectViewModel ParentViewModel
        {
            get { return parentViewModel; }
            set { parentViewModel = value; }
        }

        public AttachmentViewModel(Attachment attachment, ProjectViewModel parent)
        {
            this.attachment = attachment;
            ParentViewModel = parent;
            // The tooltip and IsEnabled are each set from one existence check here, and this class
            // does not recompute them later.
            AttachementToolTip = File.Exists(attachment.FilePath) ? attachment.FileName : "The file '" + attachment.FilePath + "' cannot be found. It might have been moved or deleted.";
            AttachmentCheckBoxVisibility = Visibility.Collapsed;
            IsEnabled = File.Exists(FilePath);
            OpenAttachmentCommand = new ComposableCommand(OpenAttacement);
            ShowInFolderCommand = new ComposableCommand(ShowInFolder);
            DeleteCommand = new ComposableCommand(DeleteButtonPressed);
        }

        public Attachment Attachment
        {
            get { return attachment; }
        }

        public string AttachmentName
        {
            get
            {
                // The name is cut to 39 characters plus an ellipsis: a 45-character name gives 42
                // characters, while a name of exactly 39 is returned unchanged.
                if (attachment.FileName.Length > 39)
                {
                    return attachment.FileName.Substring(0, 39) + "...";
                }
                else
                {
                    return attachment.FileName;
                }
            }
        }

        public string AttachementToolTip
        {
            get { return attachementToolTip; }

            set { attachementToolTip = value; }
        }

        public string FilePath
        {
            get
            {
                return attachment.FilePath;
            }
        }

        public string Size
        {
            get
            {
                // The byte count from the model is turned into display text by FileSizeFormater.
                return Utility.FileSizeFormater.FormatByteToString(attachment.SizeInByte);
            }
        }

        public bool AttachmentChecked
        {
            get { return attachmentChecked; }

            set
            {
                attachmentChecked = value;
                // Every assignment broadcasts, even when the value is unchanged, and the message
                // goes out before the property-changed notification.
                Mediator.Instance.NotifyColleagues(ViewModelMessages.AttachmentChecked, value);
                OnPropertyChanged("AttachmentChecked");
            }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }

            set { isEnabled = value; }
        }

        public bool IsSelected
        {
            get
            {
                return attachment.IsSelected;
            }

            set
            {
                // Assigning the current value does nothing, so it sends no message and does not
                // touch the parent.
                if (attachment.IsSelected != value)
                {
                    attachment.IsSelected = value;

                    if (ParentViewModel != null)
                    {
                        // Selecting an attachment also selects its project, but deselecting it
                        // leaves the project as it is.
                        if (value)
                        {
                            ParentViewModel.IsSelected = true;
                        }
                    }

                    bool temp = false;
                    if (ParentViewModel != null)
                    {
                        // The broadcast value says whether any attachment in the parent's list is
                        // still selected after this change, not this attachment's own value. For
                        // example, deselecting one of two selected attachments still sends true.
                        // With no parent, false is sent.
                        AttachmentViewModel selectedVM = ParentViewModel.Attachments.Where(a => a.IsSelected).FirstOrDefault();
                        temp = selectedVM != null ? selectedVM.IsSelected : false;
                    }

                    Mediator.Instance.NotifyColleagues(ViewModelMessages.AttachmentSelected, temp);
                }
            }
        }

        public ImageSource Image
        {
            get
            {
                // The icon is extracted again on every read and is null when the file is missing.
                return GetApplicationAssociatedIcon();
            }
        }

        public ComposableCommand DeleteCommand
        {
            get { return deleteCommand; }

            private set { deleteCommand = value; }
        }

        public ComposableCommand OpenAttachmentCommand
        {
            get { return openAttachmentCommand; }

            private set { openAttachmentCommand = value; }
        }

        public ComposableCommand ShowInFolderCommand
        {
            get { return showInFolderCommand; }

            private set { showInFolderCommand = value; }
        }

        public Visibility AttachmentCheckBoxVisibility
        {
            get { return attachmentCheckBoxVisibility; }

            set { attachmentCheckBoxVisibility = value; }
        }

        public Visibility DeleteAttachmentVisibility
        {
            get { return deleteAttachmentVisibility; }

            set { deleteAttachmentVisibility = value; }
        }

        public void DeleteButtonPressed()
        {
            // The message carries this view model as its payload; this class does not remove the
            // attachment itself.
            Mediator.Instance.NotifyColleagues(ViewModelMessages.AttachmentDeleted, this);
        }

        public void OpenAttacement()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    // Passing the bare path starts the file through its shell association.
                    Process.Start(FilePath);
                }
                else
                {
                    MessageBox.Show("Cannot open the attachement, File is removed or moved from the location", "File does not exists", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (System.ComponentModel.Win32Exception w)
            {
                // The match is against the native no-association error code, so it holds on any
                // system language; other errors are reported to the user.
                if (w.NativeErrorCode == 1155)
                {
                    try
                    {
                        // When the file type has no associated application,
                        // Win32Helper.ShowOpenWithDialog is tried instead.
                        Win32Helper.ShowOpenWithDialog(FilePath);
                    }
                    catch (System.ComponentModel.Win32Exception openWith)
                    {
                        // Cancelling the open-with dialog (1223) is not an error.
                        if (openWith.NativeErrorCode != 1223)
                        {
                            MessageBox.Show(openWith.Message, "Cannot open the attachement", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(w.Message, "Cannot open the attachement", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        public void ShowInFolder()
        {
            if (File.Exists(FilePath))
            {
                // The path is quoted so that paths with spaces stay one argument; /select opens
                // the containing folder with the file highlighted.
                Process.Start("explorer.exe", "/select, \"" + FilePath + "\"");
            }
            else
            {
                // When the file is missing, its containing folder is opened instead; if that folder
                // does not exist either, a message is shown.
                string folder = new FileInfo(FilePath).Directory.FullName;
                if (Directory.Exists(folder))
                {
                    // Starting a directory path opens it in a folder window.
                    Process.Start(folder);
                }
                else
                {
                    MessageBox.Show("Cannot show the attachement, File and folder are removed or moved from the location", "Folder does not exists", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private ImageSource GetApplicationAssociatedIcon()
        {
            ImageSource source = null;

            if (File.Exists(FilePath))
            {
                // The using block disposes the Icon once the bitmap source has been built from its
                // handle at the icon's own width and height.
                using (var extractedIcon = Icon.ExtractAssociatedIcon(FilePath))
                {
                    source = Imaging.CreateBitmapSourceFromHIcon(extractedIcon.Handle, new Int32Rect(0, 0, extractedIcon.Width, extractedIcon.Height), BitmapSizeOptions.FromEmptyOptions());
                }
            }

            return source;
        }
    }
}

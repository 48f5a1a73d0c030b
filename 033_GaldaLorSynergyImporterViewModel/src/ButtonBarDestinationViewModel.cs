/*
 * Drives the destination button bar. It opens a dialog that saves the selected systems as a query,
 * and it starts or cancels an import through the shared ImporterModel. The model's
 * ImportSystemComplete event reports progress, which becomes bindable button text, progress
 * visibility, messages and enabled flags. One button both starts and cancels, depending on whether
 * ImportText contains "Cancel". While the dialog is open its owning window is disabled, and the
 * dialog's close-icon handler enables it again.
 */
namespace GaldaLor.Synergy.Importer.ViewModel
{
	#region "USING DIRECTIVES"

	using GaldaLor.Synergy.Common.Utility;
	using Core.Aspects;
	using Core.ViewModelSupport;
	using Model;
	using GaldaLor.Synergy.Resources;
	using System.ComponentModel;
	using System.Linq;
	using System.Windows;
	using View;

	#endregion

	[AutoNotifyPropertyChanged]
	public class ButtonBarDestinationViewModel : INotifyPropertyChanged
	{
		#region "MEMBERS"

		/// <summary>
		/// Its FinalAsupSystems collection must be non-empty before a query can be saved or an
		/// import started.
		/// </summary>
		private SystemsViewModel systemsViewModel;
		private ImporterModel importerModel;
		private Visibility progressVisibility = Visibility.Hidden;
		private Visibility addSystemVisibile = Visibility.Collapsed;
		private int lastCount;
		private bool addSystemActive;
		private string message = string.Empty;
		private Window dialogParentWindow;
		private bool isActive = true;
		/// <summary>
		/// Also acts as the mode flag: SetImportSystemsCommand cancels when this text contains
		/// "Cancel" and imports otherwise, so both strings must stay in step.
		/// </summary>
		private string importText = "Import Systems";

		#endregion

		#region "DELEGATES"

		/// <summary>
		/// Tells listeners whether controls outside this bar should be enabled;
		/// ImportSystemComplete passes false during an import and true once it ends.
		/// </summary>
		public delegate void PassSelectedValues(bool isActive);
		#endregion

		#region "NOTIFY IMPLEMENTATION"

		public event PassSelectedValues Active;
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region "PROPERTIES"

		public ImporterModel ImporterModel
		{
			get
			{
				return this.importerModel;
			}

			set
			{
				this.importerModel = value;
			}
		}

		public string ImportText
		{
			get
			{
				return this.importText;
			}

			set
			{
				this.importText = value;
				this.OnPropertyChanged("ImportText");
			}
		}

		public Visibility ProgressVisibility
		{
			get
			{
				return this.progressVisibility;
			}

			set
			{
				this.progressVisibility = value;
                this.OnPropertyChanged("ProgressVisibility");
			}
		}

		public Visibility AddSystemVisibile
		{
			get
			{
				return this.addSystemVisibile;
			}

			set
			{
				this.addSystemVisibile = value;
                this.OnPropertyChanged("AddSystemVisibile");
			}
		}

		public string Message
		{
			get
			{
				return this.message;
			}

			set
			{
				this.message = value;
                this.OnPropertyChanged("Message");
			}
		}

		public bool IsActive
		{
			get
			{
				return this.isActive;
			}

			set
			{
				this.isActive = value;
                this.OnPropertyChanged("IsActive");
			}
		}

		public bool AddSystemActive
		{
			get
			{
				return this.addSystemActive;
			}

			set
			{
				this.addSystemActive = value;
                this.OnPropertyChanged("AddSystemActive");
			}
		}

		public ComposableCommand SaveQueryButtonCommand { get; set; }
		public ComposableCommand ImportSystemsCommand { get; set; }
		public ComposableCommand AddSystemsCommand { get; set; }
		#endregion

		#region "CONSTRUCTORS"

		public ButtonBarDestinationViewModel(ImporterModel importerModel, SystemsViewModel systemsViewModel)
		{
			this.systemsViewModel = systemsViewModel;
			this.importerModel = importerModel;
			this.AddSystemVisibile = Visibility.Collapsed;
			// The handler is subscribed before the commands exist, so progress from an import that
			// is already running is reflected from the start.
			this.importerModel.ImportSystemComplete += new System.EventHandler<ImporterModel.ImportSystemEventArgs>(this.ImportSystemComplete);
			this.AttachCommand();
		}

		#endregion

		#region "METHODS"

		public void AttachCommand()
		{
			this.SaveQueryButtonCommand = new ComposableCommand(this.SetSaveQueryButtonCommand);
			this.ImportSystemsCommand = new ComposableCommand(this.SetImportSystemsCommand);
			this.AddSystemsCommand = new ComposableCommand(this.AddSystems);
		}

		public void AddSystems()
		{
			importerModel.AddSystemToModel();
		}

		/// <summary>
		/// The param from the command is used only to find the window that hosts the button. With
		/// no systems selected, no dialog opens and only the message changes.
		/// </summary>
		public void SetSaveQueryButtonCommand(object param)
		{
			if (this.systemsViewModel.FinalAsupSystems.Count > 0)
			{
                // Clears any earlier "No system selected" before the dialog opens.
                this.Message = "";
				// DialogBox handles Dialog SHow
				DialogBox inputDialog = new DialogBox();
				ImportedSystemsInputView view = new ImportedSystemsInputView();
				ImportedSystemsInputViewModel viewModel = new ImportedSystemsInputViewModel(this.importerModel, this.systemsViewModel);

				viewModel.CloseDialogBox = new ComposableCommand(inputDialog.Close);

				view.DataContext = viewModel;
				// Routes the dialog's "Query saved." result into this bar's Message, where it
				// stays visible after the dialog closes.
				viewModel.ImportedSystemsInputMessage += this.AddImportedSystemsInputMessage;

				// Not isDialogBox - actionButtons won't be visible
                this.SetParentWindow(param);
				// SetParentWindow must run first, because Show receives dialogParentWindow as the
				// owner.
				this.SetDialogWindow(inputDialog, view);
			}
			else
			{
				this.Message = "No system selected";
			}
		}

		public void AddImportedSystemsInputMessage(object sender, ImporterModel.SystemEventArgs e)
		{
			this.Message = e.Message;
		}

		public void SetParentWindow(object param)
		{
			// If param is not inside a window, the result is null and nothing is disabled.
			this.dialogParentWindow = Window.GetWindow(param as DependencyObject);
			if (this.dialogParentWindow != null)
			{
				this.dialogParentWindow.IsEnabled = false;
			}
		}

		public void SetDialogWindow(DialogBox dialog, System.Windows.Controls.UserControl view)
		{
			// Each new dialog gets its own subscription, so closing it through its icon enables
			// the parent window again.
			dialog.IconCloseHandler += this.dialog_iconCloseHandler;
			dialog.IsDialogBox = false;
			dialog.Resize = ResizeMode.CanMinimize;
			dialog.Show(view, "Importer", GaldaLor.Synergy.Resources.Icons.GaldaLorIcon, this.dialogParentWindow, false);
		}

		/// <summary>
		/// The string argument is ignored. Clearing the field makes the next dialog look up its
		/// parent window again.
		/// </summary>
		public void dialog_iconCloseHandler(string strValue)
		{
            if (this.dialogParentWindow != null)
            {
                this.dialogParentWindow.IsEnabled = true;
            }
			this.dialogParentWindow = null;
		}

		public void SetImportSystemsCommand()
		{
			// Example: while importing, the text is "Cancel Import", so a click cancels; after
			// completion it is "Import Systems", so a click starts a new search over
			// FinalAsupSystems.
			if (this.ImportText.Contains("Cancel"))
			{
				this.Message = "Please wait, Cancelling systems import.";
				this.importerModel.CancelASUPModelSearch();
			}
			else
			{
				if (this.systemsViewModel.FinalAsupSystems.Count > 0)
				{
					importerModel.ASUPModelSearch(this.systemsViewModel.FinalAsupSystems);
				}
				else
				{
					this.Message = "Please select systems to import.";
				}
			}
		}

		/// <summary>
		/// A true e.Result is handled as "import running": the bar is locked, progress is shown and
		/// the button becomes Cancel. A false result restores the idle state.
		/// </summary>
		private void ImportSystemComplete(object sender, ImporterModel.ImportSystemEventArgs e)
		{
			if (e.Result)
			{
				this.Active(false);

				this.IsActive = false;
				this.ProgressVisibility = Visibility.Visible;
				this.ImportText = "Cancel Import";

                // An empty message shows a generic wait text; otherwise e.Message is taken as the
                // host currently being imported, e.g. "Importing Host h1".
                if (e.Message == string.Empty)
                {
                    this.Message = "Please wait...";
                }
                else
                {
                    this.Message = "Importing Host " + e.Message;
                }
			}
			else
			{
				this.Active(true);

				this.IsActive = true;
				this.ProgressVisibility = Visibility.Hidden;
				this.ImportText = "Import Systems";

                // A finish with an empty message is a normal completion, judged by the model's
                // FoundSystems count. A non-empty message, such as a cancel or error note, is
                // shown unchanged.
                if (e.Message == string.Empty)
                {
                    int count = this.importerModel.FoundSystems.Count;
                    // Example: 3 found gives "Import complete." and enables adding systems; 0
                    // found gives "No result found." and disables it.
                    if (count > 0)
                    {
                        this.Message = "Import complete.";
                        this.lastCount = count;
                        // The add button is enabled only when it is shown, so a collapsed button
                        // stays inactive.
                        if (this.AddSystemVisibile == Visibility.Visible)
                        {
                            this.AddSystemActive = true;
                        }
                    }
                    else
                    {
                        this.Message = "Import complete. No result found.";
                        this.AddSystemActive = false;
                    }
                }
                else
                {
                    this.Message = e.Message;
                }
			}
		}

		private void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion
	}
}

/*
 * Drives the source button bar. Its commands open modeless dialogs bound to the shared
 * ImporterModel: an ASUP search and a list of saved queries. While a dialog is open, the window
 * hosting the button is disabled, and it is enabled again when the dialog's close icon is used.
 * The search-file and two launch commands are wired to methods with empty bodies, so they do
 * nothing.
 */
namespace GaldaLor.Synergy.Importer.ViewModel
{
	#region "USING DIRECTIVES"

	using GaldaLor.Synergy.Common.Utility;
	using Core.Aspects;
	using Core.ViewModelSupport;
	using Asup.Wrangler;
	using Model;
	using GaldaLor.Synergy.Resources;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Windows;
	using View;

	#endregion

	[AutoNotifyPropertyChanged]
	public class ButtonBarSourceViewModel : INotifyPropertyChanged
	{
		#region "MEMBERS"

		/// <summary>
		/// Only one window is remembered, so opening a second dialog replaces the first reference.
		/// </summary>
		private Window dialogParentWindow;
		private bool isActive = true;

		#endregion

		#region "NOTIFY IMPLEMENTATION"

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region "PROPERTIES"

		/// <summary>
		/// The same model instance is passed to every dialog view model that this bar creates.
		/// </summary>
		public ImporterModel ImporterModel { get; set; }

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

		public ComposableCommand SearchASUPCommand { get; set; }
		public ComposableCommand SearchFileCommand { get; set; }
		public ComposableCommand LoadQueryCommand { get; set; }
		public ComposableCommand LaunchNDCCommand { get; set; }
		public ComposableCommand LaunchnSANityCommand { get; set; }

		public ObservableCollection<AsupSearchResults.FoundSystemRow> SelectedSystems { get; set; }

		#endregion

		#region "CONSTRUCTORS"

		public ButtonBarSourceViewModel(ImporterModel importerModel)
		{
			this.ImporterModel = importerModel;
			this.AttachCommand();
		}

		#endregion

		#region "METHODS"

		public void AttachCommand()
		{
			this.SearchASUPCommand = new ComposableCommand(this.SetSearchASUPCommand);
			this.SearchFileCommand = new ComposableCommand(this.SetSearchFileCommand);
			this.LoadQueryCommand = new ComposableCommand(this.SetLoadQueryCommand);
			this.LaunchNDCCommand = new ComposableCommand(this.SetLaunchNDCCommand);
			this.LaunchnSANityCommand = new ComposableCommand(this.SetLaunchnSANityCommand);
		}

		/// <summary>
		/// The param is the command parameter and is used only to find the window that owns the
		/// button.
		/// </summary>
		public void SetSearchASUPCommand(object param)
		{
			// DialogBox handles Dialog SHow
			DialogBox searchASUPDialog = new DialogBox();
			SearchASUPView view = new SearchASUPView();
			// The view is handed to its view model and is also set as that view model's
			// DataContext.
			SearchASUPViewModel viewModel = new SearchASUPViewModel(this.ImporterModel, view);

			// Lets the dialog's view model close the window it is shown in.
			viewModel.CloseDialogBox = new ComposableCommand(searchASUPDialog.Close);

			view.DataContext = viewModel;

			// Must run before SetDialogWindow, because Show uses dialogParentWindow as the owner.
			this.SetParentWindow(param);
			this.SetDialogWindow(searchASUPDialog, view);
		}

		public void SetParentWindow(object param)
		{
			this.dialogParentWindow = Window.GetWindow(param as DependencyObject);
			if (this.dialogParentWindow != null)
			{
				this.dialogParentWindow.IsEnabled = false;
			}
		}

		public void SetDialogWindow(DialogBox dialog, System.Windows.Controls.UserControl view)
		{
			dialog.IconCloseHandler += this.dialog_iconCloseHandler;
			dialog.IsDialogBox = false;
			dialog.Resize = ResizeMode.CanMinimize;
			dialog.Show(view, "Importer", GaldaLor.Synergy.Resources.Icons.GaldaLorIcon, this.dialogParentWindow, false);
		}

		/// <summary>
		/// The string is ignored. The stored window is enabled again and then forgotten, so a later
		/// dialog finds its parent afresh.
		/// </summary>
		public void dialog_iconCloseHandler(string strValue)
		{
			if(this.dialogParentWindow != null)
			{
				this.dialogParentWindow.IsEnabled = true;
			}
			this.dialogParentWindow = null;
		}

		public void SetSearchFileCommand()
		{
		}

		/// <summary>
		/// Opens the saved-query list in the same modeless way as the ASUP search.
		/// </summary>
		public void SetLoadQueryCommand(object param)
		{
			// DialogBox handles Dialog SHow
			DialogBox inputDialog = new DialogBox();
			ImportedSystemsView view = new ImportedSystemsView();
			ImportedSystemsViewModel viewModel = new ImportedSystemsViewModel(this.ImporterModel, view);

			viewModel.CloseDialogBox = new ComposableCommand(inputDialog.Close);

			view.DataContext = viewModel;

			// Not isDialogBox - actionButtons won't be visible
			this.SetParentWindow(param);
			this.SetDialogWindow(inputDialog, view);
		}

		public void SetLaunchNDCCommand()
		{
		}

		public void SetLaunchnSANityCommand()
		{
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

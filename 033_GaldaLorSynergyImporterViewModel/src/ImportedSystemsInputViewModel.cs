/*
 * Backs the dialog that names and saves the current selection of systems as a query. A non-blank
 * name sets IsActive. SaveQuery copies the serial number, host name and model of each selected
 * system into a SavedImportedSystems record and gives it to the importer model. It then reports
 * "Query saved." through ImportedSystemsInputMessage and closes itself through the injected
 * CloseDialogBox command.
 */
namespace GaldaLor.Synergy.Importer.ViewModel
{
	#region "USING DIRECTIVES"

	using Asup.Wrangler;
	using Common;
	using Core.Aspects;
	using Core.ViewModelSupport;
	using Model;
	using GaldaLor.Synergy.Resources;
	using System.ComponentModel;
	using System.Linq;

	#endregion

	[AutoNotifyPropertyChanged]
	public class ImportedSystemsInputViewModel : INotifyPropertyChanged
	{
		#region "MEMBERS"

		private string message = string.Empty;
		private string queryName = string.Empty;
		private bool isActive;
		private ImporterModel importerModel;
		private SystemsViewModel systemsViewModel;

		#endregion

		#region "NOTIFY IMPLEMENTATION"

		public event PropertyChangedEventHandler PropertyChanged;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public event System.EventHandler<ImporterModel.SystemEventArgs> ImportedSystemsInputMessage;

		#endregion

		#region "PROPERTIES"

		public string QueryName
		{
			get
			{
				return this.queryName;
			}

			set
			{
				this.queryName = value;
				this.OnPropertyChanged("QueryName");
				// Recomputes IsActive on every change: "  " gives false, while "Q1 " gives true.
				this.IsActive = this.queryName.Trim() != string.Empty;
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

		public ComposableCommand CloseDialogBox { get; set; }
		public ComposableCommand SaveQueryCommand { get; private set; }

		#endregion

		#region "CONSTRUCTORS"

		public ImportedSystemsInputViewModel(ImporterModel importerModel, SystemsViewModel systemsViewModel)
		{
			this.systemsViewModel = systemsViewModel;
			this.importerModel = importerModel;

			this.SaveQueryCommand = new ComposableCommand(this.SaveQuery);
		}

		#endregion

		#region "METHODS"

		/// <summary>
		/// Does nothing when no one has subscribed; the opener usually subscribes to show the
		/// result text.
		/// </summary>
		public void OnImportedSystemsInputComplete(bool result, string message)
		{
			if (this.ImportedSystemsInputMessage != null)
			{
				var eventArgs = new ImporterModel.SystemEventArgs(result, message);
				this.ImportedSystemsInputMessage(this, eventArgs);
			}
		}

		/// <summary>
		/// QueryName is not checked here; only IsActive shows whether it is blank.
		/// </summary>
		public void SaveQuery()
		{
			var systemsToSave = new SavedImportedSystems();
			systemsToSave.Name = this.QueryName;
			systemsToSave.Selected = false;

			// ToList takes a copy of the current selection, and each entry becomes a detail row
			// with Selected set to false.
			this.systemsViewModel.FinalAsupSystems.ToList().ForEach(fas =>
				{
					var system = new SavedSystemDetail { SerialNo = fas.FoundSystemRow.SerialNumber, HostName = fas.FoundSystemRow.HostName, Model = fas.FoundSystemRow.Model, Selected = false };

					systemsToSave.SystemDetails.Add(system);
				});

			// Add the systems to the saved table
			importerModel.SaveImportedSystem(systemsToSave);
			// Success is reported only after SaveImportedSystem returns, so an exception there
			// skips both the message and the close.
			this.OnImportedSystemsInputComplete(true, "Query saved.");

			this.CloseDialog();

		}

		/// <summary>
		/// Closes the dialog.
		/// </summary>
		private void CloseDialog()
		{
			// If the opener never set this command, the dialog stays open after saving.
			if (this.CloseDialogBox != null)
			{
				this.CloseDialogBox.Execute(null);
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

/*
 * Holds the flattened controllers of every storage system in a scenario and the item the user
 * selects, for a browse dialog. OK closes the dialog keeping the selection; Cancel clears it
 * first, so SelectedItem is null after a cancel.
 */
using System.Collections.ObjectModel;
using System.Linq;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
	[AutoNotifyPropertyChanged]
	public partial class StorageSystemsBrowserViewModel
	{
		private object selectedItem;

		public StorageSystemsBrowserViewModel(ScenarioModel model)
		{
			// Flattens each system's controllers into one list, keeping system order.
			Controllers = new ObservableCollection<Controller>(model.StorageSystems.SelectMany<StorageSystem, Controller>(system => system.Controllers));
			AttachCommands();
		}

		public ObservableCollection<Controller> Controllers { get; private set; }

		public object SelectedItem
		{
			get { return selectedItem; }
			set 
			{ 
				selectedItem = value;
				((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsItemSelected");
			}
		}

		public bool IsItemSelected
		{
			get { return selectedItem != null; }
		}
		
		private void AttachCommands()
		{
			OkButtonPressed = new ComposableCommand(OKPressed);
			CancelButtonPressed = new ComposableCommand(CancelPressed);
		}

		public ComposableCommand OkButtonPressed { get; private set; }
		public ComposableCommand CancelButtonPressed { get; private set; }
		public ComposableCommand CloseDialogBox { get; set; }

		private void OKPressed() { CloseDialog(); }
		private void CancelPressed() 
		{ 
			SelectedItem = null; 
			CloseDialog(); 
		}

		private void CloseDialog()
		{
			// Closing does nothing until the owner assigns CloseDialogBox.
			if (CloseDialogBox != null)
				CloseDialogBox.Execute(null);
		}
	}
}

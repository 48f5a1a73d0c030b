/*
 * Places a storage system's controllers for a dual-chassis layout inside one undo group, then
 * refreshes both controllers' displayed names. With a true parameter the first controller goes to
 * rack 1, position 18, and the last takes partner defaults chosen by rack units per controller and
 * copies the first's site. A false parameter only raises the name notifications.
 */
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	public class SetDualChassisCommand : CommandWithUndoSupport
	{
		public static readonly DependencyProperty StorageSystemProperty =
			DependencyProperty.Register("StorageSystem", typeof(StorageSystem), typeof(SetDualChassisCommand),
			                            new UIPropertyMetadata(null));

		public StorageSystem StorageSystem
		{
			get { return (StorageSystem) GetValue(StorageSystemProperty); }
			set { SetValue(StorageSystemProperty, value); }
		}
		public override bool CanExecute(object parameter)
		{
			// The bool check matters because ExecuteInsideUndoGroup unboxes the parameter with a
			// cast.
			return StorageSystem != null && parameter is bool;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			if((bool)parameter)
			{
				// With a single controller, First and Last are the same object, so the partner
				// values set below overwrite these; an empty list makes First throw.
				StorageSystem.Controllers.First().RackNumber = GetDefaultRackNumber(false);
				StorageSystem.Controllers.First().PositionInRack = GetDefaultPositionInRack(false);

				StorageSystem.Controllers.Last().RackNumber = GetDefaultRackNumber(true);
				StorageSystem.Controllers.Last().PositionInRack = GetDefaultPositionInRack(true);

				StorageSystem.Controllers.Last().Site = StorageSystem.Controllers.First().Site;
			}

			NotifyControllerNameChange(StorageSystem);
		}

		public static void NotifyControllerNameChange(StorageSystem system)
		{
			// ensure that the controller name displays reasonably.
			var first = system.Controllers.First();
			var last = system.Controllers.Last( );
			((IHaveOnPropertyChangedMethod)first).OnPropertyChanged("Name");
			((IHaveOnPropertyChangedMethod)last).OnPropertyChanged("Name");
		}
		protected override string GetOperationDescription(object parameter)
		{
			return "Set Dual Chassis";
		}

		private int GetDefaultRackNumber(bool isPartner)
		{
			if (isPartner)
			{
				// Example: 4 units per controller gives the partner rack 2, position 18; 3 or
				// fewer gives rack 1, position 21.
				if (StorageSystem.GetRackUnitsPerController() > 3 )
					return 2;
				else
					return 1;
			}
			else
			{
				return 1;
			}
		}
		private int GetDefaultPositionInRack(bool isPartner)
		{
			if (isPartner)
			{
				if (StorageSystem.GetRackUnitsPerController() > 3 )
					return 18;
				else
					return 21;
			}
			else
			{
				return 18;
			}
		}
	}
}

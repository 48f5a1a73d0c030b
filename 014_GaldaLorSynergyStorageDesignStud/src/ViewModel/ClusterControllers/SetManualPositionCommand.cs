/*
 * Turns manual rack positioning on or off for the bound storage system, inside an undo group. A
 * true parameter places controllers at default rack slots, and false clears their rack, position
 * and site. The command can run only with a bound system and a boolean parameter.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using GaldaLor.Synergy.Model.Building;
	using GaldaLor.Synergy.Model.Things;

	using global::System.Linq;
	using global::System.Windows;

	public class SetManualPositionCommand : CommandWithUndoSupport
	{
		public static readonly DependencyProperty StorageSystemProperty =
			DependencyProperty.Register("StorageSystem", typeof(StorageSystem), typeof(SetManualPositionCommand),
			                            new UIPropertyMetadata(null));

		public StorageSystem StorageSystem
		{
			get { return (StorageSystem)GetValue(StorageSystemProperty); }
			set { SetValue(StorageSystemProperty, value); }
		}

		public override bool CanExecute(object parameter)
		{
			return StorageSystem != null && parameter is bool;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			// When enabling, the first controller goes to rack 1, position 18. A partner in a
			// separate enclosure gets its own defaults, while a single-enclosure partner stays at
			// 0. That keeps PartnerControllerVisibilityConverter hiding the partner section.
			if ((bool)parameter)
			{
				StorageSystem.Controllers.First().RackNumber = GetDefaultRackNumber(false);
				StorageSystem.Controllers.First().PositionInRack = GetDefaultPositionInRack(false);
				if (StorageSystem.HasTwoControllers)
				{
					if (!StorageSystem.IsSingleEnclosure())
					{
						StorageSystem.Controllers.Last().RackNumber = GetDefaultRackNumber(true);
						StorageSystem.Controllers.Last().PositionInRack = GetDefaultPositionInRack(true);
					}
					else
					{
						StorageSystem.Controllers.Last().RackNumber = 0;
						StorageSystem.Controllers.Last().PositionInRack = 0;
					}
				}
			}
			else
			{
				// Disabling also clears Site, which enabling never sets.
				StorageSystem.Controllers.First().RackNumber = 0;
				StorageSystem.Controllers.First().PositionInRack = 0;
				StorageSystem.Controllers.First().Site = null;
				if (StorageSystem.HasTwoControllers)
				{
					StorageSystem.Controllers.Last().RackNumber = 0;
					StorageSystem.Controllers.Last().PositionInRack = 0;
					StorageSystem.Controllers.Last().Site = null;
				}
			}
		}

		protected override string GetOperationDescription(object parameter)
		{
			return "Enable/Disable Manual Position";
		}

		/// <summary>
		/// With more than 3 rack units per controller, the partner goes to rack 2, position 18,
		/// matching the first controller in the next rack. Otherwise it goes to rack 1, position
		/// 21, which is three positions past the first controller's 18 in the same rack.
		/// </summary>
		private int GetDefaultRackNumber(bool isPartner)
		{
			if (isPartner)
			{
				if (StorageSystem.GetRackUnitsPerController() > 3)
				{
					return 2;
				}
				return 1;
			}
			return 1;
		}

		private int GetDefaultPositionInRack(bool isPartner)
		{
			if (isPartner)
			{
				if (StorageSystem.GetRackUnitsPerController() > 3)
				{
					return 18;
				}
				return 21;
			}
			return 18;
		}
	}
}

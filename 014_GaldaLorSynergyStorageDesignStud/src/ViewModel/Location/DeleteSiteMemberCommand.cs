/*
 * An undoable command that deletes a switch or a bridge from a site. GetOperationDescription names
 * the operation, for example "delete switch" followed by the device's name.
 */
using System;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using Things = GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location
{
	public class DeleteSiteMemberCommand : CommandWithUndoSupport
	{
		/// <summary>
		/// Any other parameter, including null, disables the command, so the execute step only
		/// receives these two device types.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
			return parameter is Things.Switch || parameter is Things.Bridge;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			if (parameter is Things.Switch)
			{
        var device = (Things.Switch)parameter;
        device.Delete();                       
			}
			else if (parameter is Things.Bridge)
			{
        var device = (Things.Bridge)parameter;
        device.Delete();        
      }
		}

		protected override string GetOperationDescription(object parameter)
		{
			if (parameter is Things.Switch)
			{
                return String.Format("delete switch {0}", ((Things.Switch) parameter).Name);
			}
			
			if (parameter is Things.Bridge)
			{
                return String.Format("delete bridge {0}", ((Things.Bridge) parameter).Name);
			}

			// This is reached only for parameters that CanExecute rejects.
			return string.Empty;		
		}
	}
}

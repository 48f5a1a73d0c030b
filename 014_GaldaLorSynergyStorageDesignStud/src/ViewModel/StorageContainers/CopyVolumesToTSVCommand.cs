using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.ModelSupport.Tabular;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
	/// <summary>
	/// Provides an implementation of <see cref="ICommand"/> for copying volume data in a container to the clipboard in TSV format.
	/// </summary>
	public class CopyVolumesToTSVCommand : CommandBase
	{
		#region Methods

		/// <summary>
		/// Determine whether the command is executable.
		/// </summary>
		/// <param name="parameter">the parameter used as input</param>
		/// <returns>if <code>true</code> the command is executable</returns>
		public override bool CanExecute(object parameter)
		{
			return parameter is StorageSystem || parameter is Controller || parameter is Aggregate;
        }
		
		/// <summary>
		/// Copy the volumes in a container to clipboard in TSV (tab-separated values) format.
		/// </summary>
		/// <param name="parameter">container holding the volumes, type can be any of {<see cref="StorageSystem"/>, <see cref="Controller"/> or <see cref="Aggregate"/>}</param>
		public override void Execute(object parameter)
		{
			// An unrecognised parameter leaves the text empty, so the clipboard is still
			// overwritten, with an empty string.
			string tsv = string.Empty;
			if (parameter is Aggregate)
			{
				// The order of checks only matters if a model type derives from another; each
				// branch passes true to ConvertToTSV for every container type.
				tsv = AutoTabulate.ConvertToTSV(((Aggregate)parameter).Volumes, true);
			}
			else if (parameter is Controller)
			{
				tsv = AutoTabulate.ConvertToTSV(((Controller)parameter).Volumes, true);
			}
			else if (parameter is StorageSystem)
			{
				// A storage system has no volume list of its own, so its controllers' volumes are
				// flattened into one sequence, in controller order.
				tsv = AutoTabulate.ConvertToTSV(((StorageSystem)parameter).Controllers.SelectMany(c => c.Volumes), true);
			}

			Clipboard.SetText(tsv);
		}
		
		#endregion
	}
}

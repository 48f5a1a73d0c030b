namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
	using GaldaLor.Synergy.Model.Things;

	/// <summary>
	/// The Apply/Revert changes delegate.
	/// </summary>
	/// <param name="requirement">The requirement whose changes are to be applied or reverted.</param>
	/// <param name="apply">If true, apply changes. If false, revert changes.</param>
	/// <param name="applyClickedCount">A count of number of times Apply/Revert has been clicked.</param>
	public delegate void ApplyRevertChangesDelegate(Requirement requirement, bool apply, int applyClickedCount);
}

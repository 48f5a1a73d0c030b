namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.ViewModel
{
	using GaldaLor.Synergy.Model.Things;

	/// <summary>
	/// The cancel details delegate.
	/// </summary>
	/// <param name="requirement">The requirement whose details are to be cancelled.</param>
	public delegate void CancelDetailsDelegate(Requirement requirement);
}

/*
 * Keeps a plain unsaved-changes flag that Set raises and Clear lowers.
 */
namespace GaldaLor.Synergy.Core.ViewModelSupport
{
	public class ManagesDirtyState : IManageDirtyState
	{
		public bool IsDirty { get; private set; }

		public void Set()
		{
			IsDirty = true;
		}

		public void Clear()
		{
			IsDirty = false;
		}
	}
}

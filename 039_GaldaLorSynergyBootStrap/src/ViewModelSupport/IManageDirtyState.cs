namespace GaldaLor.Synergy.Core.ViewModelSupport
{
	/// <summary>
	/// Remembers whether there are changes not yet saved.
	/// </summary>
	public interface IManageDirtyState
	{
		bool IsDirty { get; }

		void Set();

		void Clear();
	}
}

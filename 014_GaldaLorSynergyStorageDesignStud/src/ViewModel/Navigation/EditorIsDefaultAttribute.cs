using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
	/// <summary>
	/// An attribute on an IEditModelObjects that says this editor is the one to use when there are multiple choices to handle a given BelongsToScenario and set of keys.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class EditorIsDefaultAttribute : Attribute
	{
	}
}

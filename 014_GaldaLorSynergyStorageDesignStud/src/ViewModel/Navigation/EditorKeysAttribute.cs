using System;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
	/// <summary>
	/// An attribute on an IEditModelObjects that says which keys this editor supports.  The class may support multiple keys.
	/// This is used by an EditorFinder to be able to find the control that edits a given model object using *just* the model object as input.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public sealed class EditorKeysAttribute : Attribute
	{
		private readonly string[] keys;
		/// <summary>
		/// With no keys given, the editor matches only requests that ask for no keys.
		/// </summary>
		public EditorKeysAttribute(params string[] keys)
		{
			this.keys = keys;
		}
		public string[] Keys { get { return keys; } }
		public bool Matches(string desiredKey)
		{
			// Comparison is exact and case-sensitive.
			return keys.Any(key => key.Equals(desiredKey));
		}
	}
}

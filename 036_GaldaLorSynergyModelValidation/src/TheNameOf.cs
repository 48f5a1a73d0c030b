namespace GaldaLor.Synergy.Model.Validation
{
	/// <summary>
	/// Property names of model types, for rules that name the property they check, e.g.
	/// TheNameOf&lt;Host&gt;.Name. T only says whose property is meant; the name is the same
	/// for every type that has it.
	/// </summary>
	public static class TheNameOf<T>
	{
		public const string Name = "Name";
		public const string IPAddress = "IPAddress";
		public const string IPNetmask = "IPNetmask";
		public const string Offset = "Offset";
		public const string Qtree = "Qtree";
		public const string RelativePath = "RelativePath";
		public const string SecurityStyle = "SecurityStyle";
		public const string Volume = "Volume";
	}
}

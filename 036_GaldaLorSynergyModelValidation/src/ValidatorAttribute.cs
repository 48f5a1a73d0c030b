namespace GaldaLor.Synergy.Model.Validation
{
	using System;

	/// <summary>
	/// Names a rule: a fixed GUID that stays with the rule across renames, what the rule is meant
	/// to check, and the GUID of an older rule it takes the place of, if any.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class ValidatorAttribute : Attribute
	{
		public ValidatorAttribute(string id)
		{
			this.Id = new Guid(id);
		}

		public Guid Id { get; private set; }

		public string Intent { get; set; }

		public string Obsoletes { get; set; }

		public string Remarks { get; set; }
	}
}

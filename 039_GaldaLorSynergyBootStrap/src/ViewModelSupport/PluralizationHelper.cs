namespace GaldaLor.Synergy.Core.ViewModelSupport
{
	/// <summary>
	/// Gives a noun in the form that fits a count: 1 shelf, 2 shelves, 0 deficiencies, 3 drives.
	/// </summary>
	public static class PluralizationHelper
	{
		public static string ToWellPluralizedString(this int number, string singularNoun)
		{
			if (number == 1)
			{
				return singularNoun;
			}
			if (singularNoun.EndsWith("f"))
			{
				return singularNoun.Substring(0, singularNoun.Length - 1) + "ves";
			}
			if (singularNoun.EndsWith("y") && !"aeiou".Contains(singularNoun[singularNoun.Length - 2].ToString()))
			{
				return singularNoun.Substring(0, singularNoun.Length - 1) + "ies";
			}
			return singularNoun + "s";
		}

		public static string ToWellPluralizedString(this string singularNoun, int number)
		{
			return ToWellPluralizedString(number, singularNoun);
		}
	}
}

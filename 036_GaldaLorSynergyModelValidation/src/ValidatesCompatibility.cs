namespace GaldaLor.Synergy.Model.Validation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Base to validate whether some part groups are compatible with the "main" part of the model.
	/// This generalize* to check whether a specified part is one of the acceptable group.
	/// E.g. validate that this storage system model is compatible with the set of platforms in this grouping od data for this model
	/// Or that this storage system model is compatible with the set of cards is the grouping of data for this model
	/// *Not that well, since it still accesses two specific properties
	/// but at least the validation logic can be reused.
	/// </summary>
	/// <typeparam name="TMainPart"> Type of the main part of this model. </typeparam>
	/// <typeparam name="TMainPartCompatibilityInfo"> Type of the main parts's compatibility information. </typeparam>
	/// <typeparam name="TSubPart"> Type of the sub-part to check against (singular). </typeparam>
	/// <typeparam name="TSubPartCompatibilityInfo"> Type of the sub-parts' compatibility information. </typeparam>
	public abstract class ValidatesCompatibility<TMainPart, TMainPartCompatibilityInfo, TSubPart, TSubPartCompatibilityInfo> :
		ValidatesSpecificPropertyAgainstGroupsOfObjects<TMainPart, TMainPartCompatibilityInfo, TSubPart, TSubPartCompatibilityInfo>
		where TMainPart : class
		where TSubPart : class
	{
		/// <summary>
		/// Well...gets the group of things that the row type platform is checked against.
		/// </summary>
		/// <param name="platformInfo"> the row being used to check TMainPart param </param>
		/// <returns> returns the group of compatibility information </returns>
		protected abstract IEnumerable<TSubPartCompatibilityInfo> GetCompatiblePartInformation(
			TMainPartCompatibilityInfo platformInfo);

		/// <summary>
		/// A null compatibility row means the main part's model is unknown, so no comparison is
		/// attempted and a warning is raised instead.
		/// </summary>
		protected override bool ShouldSkipValidation(TMainPartCompatibilityInfo value)
		{
			return value == null;
		}

		protected override void AddMessageForSkippedValidation(TMainPartCompatibilityInfo value)
		{
			// Reported as a warning rather than an error because the check cannot run, not because
			// it failed.
			string text = String.Format("cannot check {0} compatibility vs system of unknown model", this.GetSubPartDescription());
			this.Add.Warning(text);
		}

		protected override void AddMessageForNoSubParts(TMainPart mainPart)
		{
			// Only a debug message, since having no sub-parts is a valid configuration with
			// nothing to compare.
			string text = String.Format("no {0} present to check for compatibility", this.GetSubPartDescription());
			this.Add.Debug(text);
		}

		/// <summary>
		/// Get a localized description of the sub type.
		/// </summary>
		/// <returns>
		/// a description of the sub type
		/// </returns>
		protected virtual string GetSubPartDescription()
		{
			// Always lower case since the derived classes also expand the resultant property to a sentence.
			return typeof(TSubPart).Name.ToLower();
		}

		/// <summary>
		/// Each sub-part's information yields exactly one message, information on success and error
		/// on failure.
		/// </summary>
		protected override void ValidateSubPropertyAgainstMainProperty(
			TMainPartCompatibilityInfo mainPartInfo,
			TSubPartCompatibilityInfo subPartInfo,
			IEnumerable<TSubPart> subParts)
		{
			if (this.IsCompatible(mainPartInfo, subPartInfo))
			{
				this.Add.Information(CreateMessage(this.SuccessMessageFormat, mainPartInfo, subPartInfo));
			}
			else
			{
				this.Add.Error(CreateMessage(this.ErrorMessageFormat, mainPartInfo, subPartInfo));
			}
		}

		/// <summary>
		/// Do the checking.
		/// </summary>
		/// <param name="mainPartInfo">The main part info.</param>
		/// <param name="subPartInfo">The sub part info.</param>
		/// <returns>
		/// true if the sub part is compatible with the main part, else false.
		/// </returns>
		protected virtual bool IsCompatible(TMainPartCompatibilityInfo mainPartInfo, TSubPartCompatibilityInfo subPartInfo)
		{
			// An empty compatible set makes every sub-part incompatible, because Any over nothing
			// is false.
			return this.GetCompatiblePartInformation(mainPartInfo)
				.Any(info => this.CompatibilityInformationMatches(info, subPartInfo));
		}

		/// <summary>
		/// Similarly overridable comparer of compatibility information.
		/// </summary>
		/// <param name="x">first part</param>
		/// <param name="y">second part</param>
		/// <returns>true if compatible, else false</returns>
		protected virtual bool CompatibilityInformationMatches(
			TSubPartCompatibilityInfo x,
			TSubPartCompatibilityInfo y)
		{
			// Reference equality by default, so rows only match when they are the same instance;
			// overrides compare by value where the info is a value type such as a string.
			return ReferenceEquals(x, y);
		}

		private static string CreateMessage(
			string messageFormat, TMainPartCompatibilityInfo platformInfo, TSubPartCompatibilityInfo partInfo)
		{
			// Argument order is reversed relative to the parameters: {0} is the sub-part info and
			// {1} the main-part info, matching the formats below.
			return String.Format(messageFormat, partInfo, platformInfo);
		}

		protected virtual string SuccessMessageFormat
		{
			get { return this.PrependWithSubPartDescription("{0} is compatible with {1}"); }
		}

		protected virtual string ErrorMessageFormat
		{
			get { return this.PrependWithSubPartDescription("{0} is incompatible with {1}"); }
		}

		private string PrependWithSubPartDescription(string format)
		{
			// For example "card" gives "card {0} is compatible with {1}"; the inner placeholders
			// survive because they are inserted as an argument, not parsed as format items.
			return String.Format("{0} {1}", this.GetSubPartDescription(), format);
		}
	}
}

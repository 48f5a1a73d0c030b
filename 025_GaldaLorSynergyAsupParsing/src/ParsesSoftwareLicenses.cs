namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.CommonMath;

	/// <summary>
	/// Parser to handle software licenses section in an asup.
	/// Handles both the text and xml asup formats.
	/// </summary>
	public class ParsesSoftwareLicenses : ParsesAsupSections
	{
		/// <summary>
		/// Dictionary containing the comma delimited licenses and their values.
		/// </summary>
		private CommaDelimitedDictionary commaDelimitedLicenses;

		/// <summary>
		/// flag to track when a service is licensed.
		/// </summary>
		private bool islicensed = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesSoftwareLicenses" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="licenses">The licenses.</param>
		public ParsesSoftwareLicenses(AsupParser parser, string licenses)
			: base(parser, licenses)
		{
			// The format is chosen once from the start of the content; XML has to begin exactly
			// with the list tag, with no leading whitespace.
			if (licenses.StartsWith("<license-list-info>"))
			{
				this.NextLineHandler = new LineHandler(this.HandleAllLinesOfXMLFile);
			}
			else
			{
				this.NextLineHandler = new LineHandler(this.HandleAllLinesOfTextFile);
			}
		}

		/// <summary>
		/// Handles the lines of the software text file.
		/// Extracts the licenses and saves them in a comma delimited string.
		/// </summary>
		/// <param name="line">The line to handle.</param>
		private void HandleAllLinesOfTextFile(string line)
		{
			if (line == null)
			{
				// Licenses are written at the end of the section; with no matches the controller's
				// value is left as it was.
				if (this.commaDelimitedLicenses != null)
				{
					this.SendingController.CommaDelimitedLicenses = this.commaDelimitedLicenses.ToString();
				}

				return;
			}

			this.ExtractLicenseInfo(line);
		}

		/// <summary>
		/// Extracts the license info.
		/// </summary>
		/// <param name="line">The line.</param>
		private void ExtractLicenseInfo(string line)
		{
			Match match = Expressions.SoftwareLicenses.LookForLicenseInfo.Match(line);
			if (!match.Success)
			{
				return;
			}

			this.InitializeCommaDelimitedDictionaryIfNull();
			string key = match.Groups["software"].Value.ToString().Trim();
			string value = match.Groups["license"].Value.ToString().Trim();
			// For a repeated software name the last value wins.
			this.commaDelimitedLicenses[key] = value;
		}

		/// <summary>
		/// Handles the lines of an xml asup file.
		/// </summary>
		/// <param name="line">The line.</param>
		private void HandleAllLinesOfXMLFile(string line)
		{
			if (line == null)
			{
				if (this.commaDelimitedLicenses != null)
				{
					this.SendingController.CommaDelimitedLicenses = this.commaDelimitedLicenses.ToString();
				}
				return;
			}

			// The dictionary is created on the first XML line, so an XML section always writes a
			// (possibly empty) license string at the end.
			this.InitializeCommaDelimitedDictionaryIfNull();
			this.ExtractLicenseInfoFromXMLTag(line);
		}

		/// <summary>
		/// Extracts the license info from an xml file tag.
		/// </summary>
		/// <param name="line">The line.</param>
		/// <remarks>
		/// XML file tags look like:
		/// <license-info>
		///     <service>NFS</service>
		///     <licensed>true</licensed>
		/// </license-info >.
		/// </remarks>
		private void ExtractLicenseInfoFromXMLTag(string line)
		{
			Match match = Expressions.SoftwareLicenses.LookForIsLicensesXMLTag.Match(line);
			if (match.Success)
			{
				// The licensed tag has to come before service inside a license-info block;
				// Convert.ToBoolean throws on text other than true/false.
				this.islicensed = System.Convert.ToBoolean(match.Groups["licensed"].Value.ToString());
				return;
			}

			if (this.islicensed)
			{
				Match secondMatch = Expressions.SoftwareLicenses.LookForServiceXMLTag.Match(line);
				if (secondMatch.Success)
				{
					// The flag is reset so that the next service is recorded only after its own
					// licensed=true.
					this.islicensed = false;
					string key = secondMatch.Groups["service"].Value.ToString();
					// Only XML licenses get this fixed placeholder value instead of a license
					// code.
					this.commaDelimitedLicenses[key] = "XXXXXXX";
				}
			}
		}

		/// <summary>
		/// Initializes the comma delimited dictionary if null.
		/// </summary>
		private void InitializeCommaDelimitedDictionaryIfNull()
		{
			if (this.commaDelimitedLicenses == null)
			{
				this.commaDelimitedLicenses = new CommaDelimitedDictionary();
			}
		}
	}
}

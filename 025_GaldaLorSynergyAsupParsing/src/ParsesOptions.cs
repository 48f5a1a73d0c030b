namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser for handling options sections.
	/// </summary>
	public class ParsesOptions : ParsesAsupSections
	{
		/// <summary>
		/// Collection of controller options.
		/// </summary>
		private GaldaLor.Synergy.CommonMath.CommaDelimitedDictionary controllerOptions = new GaldaLor.Synergy.CommonMath.CommaDelimitedDictionary();

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesOptions" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="options">The options.</param>
		public ParsesOptions(AsupParser parser, string options)
			: base(parser, options)
		{
			// Options are collected over the whole section and saved once, at the null line that
			// ends it.
			this.NextLineHandler = new LineHandler(this.HandleAllLines);
		}

		/// <summary>
		/// Handles all lines in the section.
		/// </summary>
		/// <param name="line">The line we're currently on.</param>
		internal void HandleAllLines(string line)
		{
			if (line == null)
			{
				this.HandleEndOfFile();
				return;
			}

			Match match = Expressions.Options.OptionsMatcher.Match(line);
			if (!match.Success)
			{
				return;
			}

			string key = match.Groups["option"].ToString().Trim();
			string value = match.Groups["value"].ToString().Trim();

			// For a repeated option the first value wins.
			if (!this.controllerOptions.ContainsKey(key))
			{
				this.controllerOptions.Add(key, value);
			}
		}

		/// <summary>
		/// Saves the commas delimited form of the controller options in the portable model.
		/// </summary>
		private void HandleEndOfFile()
		{
			PortableModel.ControllerRow sendingController = this.SendingController;
			// Overwrites any options the controller already had.
			sendingController.CommaDelimitedOptions = this.controllerOptions.ToString();
		}
	}
}

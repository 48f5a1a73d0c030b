namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser for snap reserve a section.
	/// Extracts aggregate snap reserve percentage.
	/// </summary>
	public class ParsesSnapReserveA : ParsesAsupSections
	{
		/// <summary>
		/// Name of the aggregate
		/// </summary>
		private string aggregateName;

		/// <summary>
		/// aggregate snap reserve percentage
		/// </summary>
		private int aggregateSnapReserve;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesSnapReserveA" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="snapReserveA">The snap reserve a.</param>
		public ParsesSnapReserveA(AsupParser parser, string snapReserveA)
			: base(parser, snapReserveA)
		{
			this.NextLineHandler = new LineHandler(this.HandleAllLines);
		}

		/// <summary>
		/// Handles all lines.
		/// </summary>
		/// <param name="line">The line.</param>
		private void HandleAllLines(string line)
		{
			if (line == null)
			{
				return;
			}

			this.ExtractInfo(line);
		}

		/// <summary>
		/// Extracts the information.
		/// </summary>
		/// <param name="line">The line.</param>
		private void ExtractInfo(string line)
		{
			Match match = Expressions.SnapReserveA.LookForAggregateDetails.Match(line);
			if (!match.Success)
			{
				return;
			}

			// An empty reserve leaves the previous aggregate's value in place, which is then
			// applied to this aggregate.
			this.aggregateName = match.Groups["aggr"].Value;
			string reserve = match.Groups["snapreserve"].Value;

			if (!string.IsNullOrEmpty(reserve))
			{
				// Throws on non-numeric text.
				this.aggregateSnapReserve = System.Convert.ToInt32(reserve);
			}

			PortableModel.AggregateRow aggregateRow = this.Parser.Model.Aggregate.FindAggregateOwnedByController(this.aggregateName, this.SendingController.ControllerId);
			if (aggregateRow != null)
			{
				aggregateRow.SnapReserve = this.aggregateSnapReserve;
			}
		}
	}
}

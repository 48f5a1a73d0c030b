namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser for snap schedule section.
	/// Extracts aggregate/volume snap schedule.
	/// </summary>
	public class ParsesSnapSched : ParsesAsupSections
	{
		/// <summary>
		/// Name of the volume
		/// </summary>
		private string volumeName;

		/// <summary>
		/// Name of the aggregate
		/// </summary>
		private string aggregateName;

		/// <summary>
		/// snap schedule information
		/// </summary>
		private string snapSched;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesSnapSched" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="snapSched">The snap sched.</param>
		public ParsesSnapSched(AsupParser parser, string snapSched)
			: base(parser, snapSched)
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
			Match match = Expressions.SnapSched.LookForVolumeOrAggregateDetails.Match(line);
			if (!match.Success)
			{
				return;
			}

			string type = match.Groups["type"].Value.Trim().ToLower();
			this.snapSched = match.Groups["snapsched"].Value.Trim();

			// Any type other than "volume" (compared in lower case) is treated as an aggregate.
			if (type.Equals("volume"))
			{
				this.volumeName = match.Groups["name"].Value.Trim();
				this.FindAndUpdateVolumeSnapSchedInfo();
			}
			else
			{
				this.aggregateName = match.Groups["name"].Value.Trim();
				this.FindAndUpdateAggregateSnapSchedInfo();
			}
		}

		/// <summary>
		/// Finds and update aggregate snap schedule information.
		/// </summary>
		private void FindAndUpdateAggregateSnapSchedInfo()
		{
			PortableModel.AggregateRow aggregateRow = this.Parser.Model.Aggregate.FindAggregateOwnedByController(this.aggregateName, this.SendingController.ControllerId);
			// Only the first schedule seen for a row is kept; later lines never overwrite it.
			if (aggregateRow != null && aggregateRow.IsSnapSchedNull())
			{
				aggregateRow.SnapSched = this.snapSched;
			}
		}

		/// <summary>
		/// Finds the and update volume snap schedule information.
		/// </summary>
		private void FindAndUpdateVolumeSnapSchedInfo()
		{
			PortableModel.VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volumeName, this.SendingController.ControllerId);
			// Same first-wins rule for volumes.
			if (volumeRow != null && volumeRow.IsSnapSchedNull())
			{
				volumeRow.SnapSched = this.snapSched;
			}
		}
	}
}

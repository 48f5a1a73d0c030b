namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser for sis stat section.
	/// Extracts information related to deduplicated volume.
	/// </summary>
	public class ParsesSisStat : ParsesAsupSections
	{
		/// <summary>
		/// Name of the volume
		/// </summary>
		private string volName;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesSisStat" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="content">The content.</param>
		public ParsesSisStat(AsupParser parser, string content)
			: base(parser, content)
		{
			// Every matching line marks its volume as deduplicated; no other sis values are kept.
			this.NextLineHandler = new LineHandler(this.LookForVolumeDetails);
		}

		/// <summary>
		/// Looks for volume details.
		/// </summary>
		/// <param name="line">The line.</param>
		private void LookForVolumeDetails(string line)
		{
			if (line == null)
			{
				return;
			}

			Match match = Expressions.SisStat.LookForVolumeInformation.Match(line);
			if (match.Success)
			{
				this.volName = match.Groups["vol_name"].Value;
				// Volumes of other controllers or unknown volumes are ignored.
				PortableModel.VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volName, this.SendingController.ControllerId);
				if (volumeRow != null)
				{
					ConsumptionInformation consumptionInformation = volumeRow.VolumeConsumptionInformation;
					consumptionInformation.Deduped = true;
					// The changed consumption information is assigned back so that it is stored in
					// the row.
					volumeRow.EncodedConsumptionInformation = consumptionInformation;
				}
			}
		}
	}
}

namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser for snap reserve section.
	/// Extracts volume snap reserve percentage.
	/// </summary>
	public class ParsesSnapReserve : ParsesAsupSections
	{
		/// <summary>
		/// Name of the volume
		/// </summary>
		private string volName;

		/// <summary>
		/// volume snap reserve percentage
		/// </summary>
		private int volSnapReservePct;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesSnapReserve" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="snapReserve">The snap reserve.</param>
		public ParsesSnapReserve(AsupParser parser, string snapReserve)
			: base(parser, snapReserve)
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
			Match match = Expressions.SnapReserve.LookForVolumeDetails.Match(line);
			if (!match.Success)
			{
				return;
			}

			// When the reserve group is empty, the previous line's percentage is kept and written
			// to this volume.
			this.volName = match.Groups["vol"].Value;
			string reserve = match.Groups["snapreserve"].Value;

			if (!string.IsNullOrEmpty(reserve))
			{
				// Throws on non-numeric text.
				this.volSnapReservePct = System.Convert.ToInt32(reserve);
			}

			this.FindAndUpdateVolumeSnapReserve();
		}

		/// <summary>
		/// Finds and update volume snap reserve.
		/// </summary>
		private void FindAndUpdateVolumeSnapReserve()
		{
			// Only volumes of the sending controller are updated; later lines for the same volume
			// overwrite earlier ones.
			PortableModel.VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volName, this.SendingController.ControllerId);
			if (volumeRow != null)
			{
				volumeRow.SnapReserve_Pct = this.volSnapReservePct;
			}
		}
	}
}

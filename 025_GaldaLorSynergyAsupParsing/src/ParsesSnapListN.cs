namespace GaldaLor.Synergy.Asup.Parsing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser for snap list n section.
	/// Extracts snapshots details for every volume.
	/// </summary>
	public class ParsesSnapListN : ParsesAsupSections
	{
		/// <summary>
		/// Name of current volume
		/// </summary>
		private string volName;

		/// <summary>
		/// List of SnapShots for a volume
		/// </summary>
		private List<SnapShotInfo> snapShotDetails = new List<SnapShotInfo>();

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesSnapListN" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="content">The content.</param>
		public ParsesSnapListN(AsupParser parser, string content)
			: base(parser, content)
		{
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
				// The last volume's snapshots are saved here, since no line after them triggers a
				// save.
				if (this.snapShotDetails.Count > 0)
				{
					this.FindAndUpdateVolumeSnapShotsDetails();
				}

				return;
			}

			Match match = Expressions.SnapListN.LookForVolumeInformation.Match(line);
			if (match.Success)
			{
				if (!string.IsNullOrEmpty(this.volName))
				{
					this.FindAndUpdateVolumeSnapShotsDetails();
				}

				this.volName = match.Groups["vol_name"].Value;
				// A new volume header starts a fresh list, so snapshots never carry over to the
				// next volume.
				this.snapShotDetails = new List<SnapShotInfo>();
				return;
			}

			this.LookForSnapShotDetails(line);
		}

		/// <summary>
		/// Looks the snapshot details.
		/// </summary>
		/// <param name="line">The line.</param>
		private void LookForSnapShotDetails(string line)
		{
			if (line == null)
			{
				return;
			}

			Match match = Expressions.SnapListN.LookForSnapShotDetails.Match(line);
			if (match.Success)
			{
				this.ExtractSnapShotDetails(match);
				return;
			}

			// A non-snapshot line after a volume saves that volume's list so far; this can happen
			// several times for one volume, each time with the same list.
			if (!string.IsNullOrEmpty(this.volName))
			{
				this.FindAndUpdateVolumeSnapShotsDetails();
			}
		}

		/// <summary>
		/// Extracts the snapshot details.
		/// </summary>
		/// <param name="match">The match.</param>
		private void ExtractSnapShotDetails(Match match)
		{
			string month = match.Groups["month"].Value;
			string day = match.Groups["day"].Value;
			string time = match.Groups["time"].Value;
			string name = match.Groups["name"].Value;
			string option = match.Groups["option"].Value;

			// Avoiding false positive
			if (name.Contains(":"))
			{
				return;
			}

			this.snapShotDetails.Add(new SnapShotInfo()
			{
				Month = month,
				Day = Convert.ToInt32(day),
				Time = time,
				Name = name,
				SnapMirror = option.Contains("snapmirror"),
				SnapVault = option.Contains("snapvault")
			});
		}

		/// <summary>
		/// Finds the and update volume list snapshot details.
		/// </summary>
		private void FindAndUpdateVolumeSnapShotsDetails()
		{
			PortableModel.VolumeRow volumeRow = this.Parser.Model.Volume.FindVolumeOwnedByController(this.volName, this.SendingController.ControllerId);
			// An empty list never clears snapshots saved earlier.
			if (volumeRow != null && this.snapShotDetails.Count > 0)
			{
				volumeRow.ImportedSnapShots = this.snapShotDetails.AsEnumerable();
			}
		}
	}
}

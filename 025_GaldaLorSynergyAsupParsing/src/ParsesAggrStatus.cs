namespace GaldaLor.Synergy.Asup.Parsing
{
	using System;
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser to handle aggr_status sections in asups. An Aggregate can contain many volumes, so this parse
	/// extracts the aggregates as well as extracting the volumes that belong to that aggregate.
	/// </summary>
	public class ParsesAggrStatus : ParsesAsupSections
	{
		/// <summary>
		/// This aggregate's ID.
		/// </summary>
		private int aggregateId;

		/// <summary>
		/// The name of this aggregate.
		/// </summary>
		private string aggregateName;

		/// <summary>
		/// The state of this aggregate.
		/// </summary>
		private string aggregateState;

		/// <summary>
		/// The status of this aggregate.
		/// </summary>
		private string aggregateStatus;

		/// <summary>
		/// The options for this aggregate.
		/// </summary>
		private string aggregateOptions;

		/// <summary>
		/// Flag for tracking if this aggregate is a traditional volume or not.
		/// </summary>
		private bool traditionalVolume;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesAggrStatus"/> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="aggrStatus">The aggr status.</param>
		public ParsesAggrStatus(AsupParser parser, string aggrStatus)
			: base(parser, aggrStatus)
		{
			// Works as a state machine: aggregate header, then status/options continuation lines,
			// then volume lines until a plex line.
			this.NextLineHandler = new LineHandler(this.LookForAggregateDetails);
		}

		/// <summary>
		/// Looks for aggregate details.
		/// </summary>
		/// <param name="line">The line.</param>
		private void LookForAggregateDetails(string line)
		{
			if (string.IsNullOrEmpty(line))
			{
				return;
			}

			this.ExtractAggregateInfo(line.Trim());
		}

		/// <summary>
		/// Extracts the aggregate info.
		/// </summary>
		/// <param name="line">The line.</param>
		private void ExtractAggregateInfo(string line)
		{
			Match match = Expressions.AggrStatus.LookForAggregateDetails.Match(line);
			if (!match.Success)
			{
				return;
			}

			// Starting a new aggregate resets all per-aggregate state, including the
			// traditional-volume flag.
			this.aggregateName = match.Groups["aggr"].ToString().Trim();
			this.aggregateState = match.Groups["state"].ToString().Trim();
			this.aggregateStatus = match.Groups["status"].ToString().Trim();
			this.aggregateOptions = match.Groups["options"].ToString().Trim();
			this.traditionalVolume = false;

			// A failed aggregate throws and stops the section; other non-online states only give a
			// warning.
			this.FailParsingIfAggregateStatusIsFailed();
			this.CheckForParsingRefusal();

			this.NextLineHandler = new LineHandler(this.LookForAggregateStatusAndOptions);
		}

		/// <summary>
		/// Checks for parsing refusal.
		/// </summary>
		private void CheckForParsingRefusal()
		{
			// Compared in lower case, so "Online" also counts as online.
			if (this.aggregateState.ToLower() != "online")
			{
				// Aggregate is (restricted / iron_restricted / offline) indicate not-reliable vol info.
				Messenger.AddWarning("aggregate in restricted, iron_restricted, or offline state ({0} is {1})", this.aggregateName, this.aggregateState);
			}

			// Any status containing "trad" marks the aggregate as a traditional volume, and its
			// volumes are then skipped.
			if (this.aggregateStatus.Contains("trad"))
			{
				this.traditionalVolume = true;
			}
		}

		/// <summary>
		/// Fails the parsing if aggregate status is failed.
		/// </summary>
		private void FailParsingIfAggregateStatusIsFailed()
		{
			// The comparison is case-sensitive, unlike the online check.
			if (this.aggregateState.Equals("failed"))
			{
				throw Messenger.MakeFailureException("Failed aggregate found: {0}", this.aggregateName);
			}
		}

		/// <summary>
		/// Looks for aggregate status and options.
		/// </summary>
		/// <param name="line">The line.</param>
		private void LookForAggregateStatusAndOptions(string line)
		{
			if (string.IsNullOrEmpty(line))
			{
				return;
			}

			// The first volume line ends the header, so the aggregate row is written before any of
			// its volumes need aggregateId.
			Match match = Expressions.AggrStatus.LookForAggregateVolumeLine.Match(line);
			if (match.Success)
			{
				this.InsertAggregateRow();
				this.ExtractVolumeInfo(match.Groups["vol"].Value.Trim());
				this.NextLineHandler = new LineHandler(this.LookForVolumeDetails);
				return;
			}

			// Continuation lines that match nothing are ignored.
			this.ExtractAggregateStatusAndOptions(line.Trim());
		}

		/// <summary>
		/// Extracts the aggregate status and options.
		/// </summary>
		/// <param name="line">The line.</param>
		private void ExtractAggregateStatusAndOptions(string line)
		{
			Match match = Expressions.AggrStatus.LookForAggregateStatusAndOptions.Match(line);
			if (!match.Success)
			{
				return;
			}

			string status = match.Groups["status"].ToString().Trim();
			string options = match.Groups["options"].ToString().Trim();

			if (status != string.Empty)
			{
				this.AppendStatusWithCommaIfNecessary(status);
			}

			if (options != string.Empty)
			{
				this.AppendOptionsWithCommaIfNecessary(options);
			}
		}

		/// <summary>
		/// Appends the status with comma if necessary.
		/// </summary>
		/// <param name="status">The status.</param>
		private void AppendStatusWithCommaIfNecessary(string status)
		{
			// Header status "raid_dp," plus "redirect" gives "raid_dp, redirect"; without a
			// trailing comma one is added.
			if (this.aggregateStatus.EndsWith(","))
			{
				this.aggregateStatus += " " + status;
			}
			else
			{
				this.aggregateStatus += ", " + status;
			}
		}

		/// <summary>
		/// Appends the options with comma if necessary.
		/// </summary>
		/// <param name="options">The options.</param>
		private void AppendOptionsWithCommaIfNecessary(string options)
		{
			// Same joining rule as for status, so options read "a, b".
			if (this.aggregateOptions.EndsWith(","))
			{
				this.aggregateOptions += " " + options;
			}
			else
			{
				this.aggregateOptions += ", " + options;
			}
		}

		/// <summary>
		/// Inserts the aggregate row.
		/// </summary>
		private void InsertAggregateRow()
		{
			// SAVE BEST VERSION OF AGGREGATE  (Each controller has a local copy of its aggr)
			PortableModel.AggregateRow aggregate = this.Parser.Model.Aggregate.FindAggregateOwnedByController(this.aggregateName, this.SendingController.ControllerId);
			// Rows are looked up per controller, so the same aggregate name on two controllers
			// gives two rows.
			if (aggregate == null)
			{
				// No version of this found, so create it
				aggregate = PortableModel.Aggregate.NewAggregateRow();
				aggregate.Name = this.aggregateName;
				aggregate.ControllerId = this.SendingController.ControllerId;
				PortableModel.Aggregate.AddAggregateRow(aggregate);
			}

			// Aggregate has been imported, we need this filter for de-dup happening later
			aggregate.IsImported = true;
			aggregate.IsTraditionalVolume = this.traditionalVolume;

			// Save the additional aggregate info if it's not there already
			if (aggregate.IsCommaDelimitedStatusNull())
			{
				aggregate.CommaDelimitedStatus = this.aggregateStatus;
				// AggregateType is set only together with a first-time status.
				if (this.aggregateStatus.Contains("64-bit"))
				{
					aggregate.AggregateType = "64-bit";
				}
			}

			if (aggregate.IsCommaDelimitedOptionsNull())
			{
				aggregate.CommaDelimitedOptions = this.aggregateOptions;
			}

			// Save this ID in our context
			this.aggregateId = aggregate.AggregateId;
		}

		/// <summary>
		/// Looks for volume details.
		/// </summary>
		/// <param name="line">The line.</param>
		private void LookForVolumeDetails(string line)
		{
			if (string.IsNullOrEmpty(line))
			{
				return;
			}

			// A plex line ends the volume list of the current aggregate.
			Match match = Expressions.AggrStatus.LookForPlexInfoLine.Match(line);
			if (match.Success)
			{
				// Done with volumes, so we start looking for the next aggregate now
				this.NextLineHandler = new LineHandler(this.LookForAggregateDetails);
				return;
			}

			this.ExtractVolumeInfo(line);
		}

		/// <summary>
		/// Extracts the volume info.
		/// </summary>
		/// <param name="line">The line.</param>
		private void ExtractVolumeInfo(string line)
		{
			// Splitting line into volumes
			string[] volumes = Expressions.AggrStatus.AggregateVolumeLineSplitter.Split(line);

			// Insert placeholder volumes now
			for (int i = 0; i < volumes.Length; i++)
			{
				// The splitter can leave empty pieces, which are skipped.
				if (volumes[i].Trim() != string.Empty)
				{
					this.CreateNewVolumeWithThisAggregateAsItsParent(volumes[i].Trim());
				}
			}
		}

		/// <summary>
		/// Creates the volume with this aggregate as its parent.
		/// </summary>
		/// <param name="volName">Name of the vol.</param>
		private void CreateNewVolumeWithThisAggregateAsItsParent(string volName)
		{
			// Volumes of a traditional aggregate are never created or relinked here.
			if (this.traditionalVolume)
			{
				return;
			}

			// SAVE BEST VERSION OF VOLUME  (Each controller has a local copy of its volumes)
			PortableModel.VolumeRow volume = this.Parser.Model.Volume.FindVolumeOwnedByController(volName, this.SendingController.ControllerId);
			if (volume == null)
			{
				// No version of this volume has been found for this controller. So create it!
				volume = PortableModel.Volume.NewVolumeRow();
				volume.Name = volName;
				volume.ControllerId = this.SendingController.ControllerId;
				PortableModel.Volume.AddVolumeRow(volume);
			}

			// Save to controller-local volume records now
			volume.AggregateId = this.aggregateId;
		}
	}
}

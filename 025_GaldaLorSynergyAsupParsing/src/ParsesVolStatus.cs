/*
 * Reads VOL-STATUS text line by line and records each volume on the portable model for the sending
 * controller, with its containing aggregate, status, options, clone name, and autosize and
 * snapshot autodelete settings. A volume line resets the per-volume fields and switches to
 * status-and-options lines. Those lines append further status and options until the
 * containing-aggregate line stores the volume row, after which parsing returns to looking for
 * volumes. Headers for snapshot autodelete and volume autosize settings switch to handlers that
 * collect settings lines and write them onto the latest volume. A volume that is not online only
 * produces a warning, while a flexible volume with no aggregate raises a refusal.
 */
using System;
using System.Text.RegularExpressions;

using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing {
    /// <summary>
    /// This class parses the VOL-STATUS section of an AutoSupport message.  The constructor
    /// builds everything; Parse() will throw an exception if there's a problem.
    /// </summary>
    public class ParsesVolStatus : ParsesAsupSections
    {
        /// <summary>
        /// These fields describe the volume being parsed. ExtractVolumeInfo resets them at each
        /// volume line, and InsertVolumeRow and the settings handlers read them later.
        /// </summary>
        string volumeName;
        string volumeState;
        string volumeStatus;
        string volumeOptions;
        string volumeAutoDeleteSettings;
        string volumeAutoSizeSettings;
        /// <summary>
        /// Set when a clone line appears before the containing-aggregate line.
        /// </summary>
        bool hasClone;
        string clonesName;
        /// <summary>
        /// True when the status names a trad volume; such a volume is filed under an aggregate with
        /// its own name.
        /// </summary>
        bool traditionalVolume;

        /// <summary>
        /// Parse out an VOL-STATUS section, if there is one.
        /// </summary>
        /// <param name="parser"> Parser that originated this parse. </param>
        /// <param name="volStatus"> VOL-STATUS portion of this AutoSupport message. </param>
        public ParsesVolStatus(AsupParser parser, string volStatus)
            : base(parser, volStatus)
        {
            NextLineHandler = LookForVolumeDetails;
        }
        /// <summary>
        /// Look for a volume entry
        /// </summary>
        void LookForVolumeDetails(string line)
        {
            if (line == null) 
                return;

            // The settings headers are checked before the volume pattern, so a header line is
            // never taken as a volume.
            if (line.Contains("Snapshot autodelete settings for"))
            {
                NextLineHandler = LookForVolumeAutoDeleteSettings;
                return;
            }
            else if (line.Contains("Volume autosize settings"))
            {
                NextLineHandler = LookForVolumeAutoSizeSettings;
                return;
            }
            ExtractVolumeInfo(line.Trim());
        }
        void ExtractVolumeInfo(string line)
        {
            Match match = VolStatusFormat1.LookForVolumeDetails.Match(line);
            if (match.Success == false)
                return;

            volumeName = match.Groups["vol"].ToString().Trim();
            volumeState = match.Groups["state"].ToString().Trim();
            volumeStatus = match.Groups["status"].ToString().Trim();
            volumeOptions = match.Groups["options"].ToString().Trim();
            hasClone = false;
            clonesName = string.Empty;
            traditionalVolume = false;
            volumeAutoSizeSettings = string.Empty;
            volumeAutoDeleteSettings = string.Empty;

            // Example: a state of "offline" or "restricted" gives a warning, but the volume is
            // still parsed and stored. The comparison ignores case.
            if (volumeState.ToLower() != "online")
            {
                Messenger.AddWarning("volume in restricted, iron_restricted, or offline state ({0} is {1})",
                                     volumeName, volumeState);
            }
            // The lines that follow, up to the containing-aggregate line, belong to this volume.
            NextLineHandler = LookForStatusAndOptions;
        }

        void LookForStatusAndOptions(string line)
        {
            if (line == null)
                return;

            Match match = VolStatusFormat1.LookForVolumeHasClones.Match(line);
            if (match.Success)
            {
                hasClone = true;
                clonesName = match.Groups["clone_name"].ToString();
            }

            match = VolStatusFormat1.LookForContainingAggregate.Match(line);
            if (match.Success)
            {
                // This is a substring test, so any status containing "trad" marks the volume as
                // traditional.
                if (volumeStatus.Contains("trad"))
                {
                    traditionalVolume = true;
                }
                if (traditionalVolume.Equals(false))
                {
                    // This tests the aggr group alone rather than the whole matched text.
                    if (match.Groups["aggr"].Value == string.Empty || match.Groups["aggr"].Value == "<N/A>")
                    {
                        throw Messenger.MakeRefusalException("can't find owning aggregate ({0})", volumeName);
                    }
                }
                // For a traditional volume, InsertVolumeRow replaces the aggregate text with the
                // volume name, so an empty or <N/A> aggregate is accepted.
                InsertVolumeRow(match.Groups["aggr"].Value);
                // The volume is complete; the next line is tried as a new volume or a settings
                // header.
                NextLineHandler = LookForVolumeDetails;
                return;
            }
            // A volume line before any containing-aggregate line starts the next volume.
            if (VolStatusFormat1.LookForVolumeDetails.Match(line.Trim()).Success)
            {
                LookForVolumeDetails(line);
                return;
            }
            // Any other line is a continuation line, whose extra status and options are appended.
            ExtractStatusAndOptions(line.Trim());
        }
        void ExtractStatusAndOptions(string line)
        {
            Match match = VolStatusFormat1.LookForVolumeStatusAndOptions.Match(line);
            if(match.Success == false)
                return;

            string moreVolumeStatus = match.Groups["status"].ToString().Trim();
            string moreVolumeOptions = match.Groups["options"].ToString().Trim();

            if (moreVolumeStatus != string.Empty)
                AppendVolumeStatusWithCommaIfNecessary(moreVolumeStatus);
            if (moreVolumeOptions != string.Empty)
                AppendVolumeOptionWithCommaIfNecessary(moreVolumeOptions);
        }
        void AppendVolumeStatusWithCommaIfNecessary(string volStatus)
        {
            // Example: "online," plus "raid4" gives "online, raid4" rather than "online,, raid4",
            // and "online" plus "raid4" also gives "online, raid4".
            if(volumeStatus.EndsWith(","))
            {
                volumeStatus = volumeStatus + " " + volStatus;
            }
            else
            {
                volumeStatus = volumeStatus + 
                               ", " + 
                               volStatus;
            }
        }
        void AppendVolumeOptionWithCommaIfNecessary(string volOption)
        {
            // When the options are still empty, the new text is taken as is, so no leading comma
            // appears.
            if (string.IsNullOrEmpty(volumeOptions))
            {
                volumeOptions = volOption;
            }
            else if (volumeOptions.EndsWith(","))
            {
                volumeOptions = volumeOptions + " " + volOption;
            }
            else
            {
                volumeOptions = volumeOptions + 
                                ", " + 
                                volOption;
            }
        }
        void InsertVolumeRow(string aggrName)
        {
            if (traditionalVolume)
            {
                // A traditional volume acts as its own aggregate, so the aggregate is looked up or
                // created under the volume's name.
                aggrName = volumeName;
            }
            AggregateRow aggrRow = Parser.Model.Aggregate.FindAggregateOwnedByController(aggrName, SendingController.ControllerId);
            if (aggrRow == null)
            {
                // An aggregate not yet known for this controller is created here, so the volume
                // always gets an aggregate id.
                aggrRow = CreateAggregateOnOurController(aggrName);
            }
            VolumeRow volRow = Parser.Model.Volume.FindVolumeOwnedByController(volumeName, SendingController.ControllerId);
            if (volRow == null)
            {
                volRow = (VolumeRow)PortableModel.Volume.NewRow();
                volRow.Name = volumeName;
                volRow.ControllerId = SendingController.ControllerId;
                PortableModel.Volume.AddVolumeRow(volRow);
            }
            // Status and options are filled only while they are still null, so values already on
            // the row are kept. The aggregate, clone flag and clone name are always overwritten.
            if (volRow.IsCommaDelimitedStatusNull())
            {
                volRow.CommaDelimitedStatus = volumeStatus;
            }
            if (volRow.IsCommaDelimitedOptionsNull())
            {
                volRow.CommaDelimitedOptions = volumeOptions;
            }
            volRow.AggregateId = aggrRow.AggregateId;
            volRow.HasClone = hasClone;
            // The consumption information is read, given the clone name and assigned back through
            // EncodedConsumptionInformation.
            ConsumptionInformation info = volRow.VolumeConsumptionInformation;
            info.ClonesName = clonesName;
            volRow.EncodedConsumptionInformation = info;
        }

        AggregateRow CreateAggregateOnOurController(string aggrName)
        {
            AggregateRow aggr = (AggregateRow)PortableModel.Aggregate.NewRow();
            aggr.Name = aggrName;
            aggr.ControllerId = SendingController.ControllerId;
            PortableModel.Aggregate.AddAggregateRow(aggr);
            return aggr;
        }

        void LookForVolumeAutoDeleteSettings(string line)
        {
            // An empty or null line stores the collected settings but keeps this handler, so later
            // settings lines are still appended and stored again.
            if (string.IsNullOrEmpty(line))
            {
                SetVolumeAutoDeleteSettings();
                return;
            }
            Match match = VolStatusFormat1.LookForVolumeAutoDeleteAndSizeSettings.Match(line);
            if (match.Success == false)
            {
                SetVolumeAutoDeleteSettings();
                // A line that is not a settings line ends the block. The settings are stored, and
                // the line is passed on, possibly as the next volume or settings header.
                LookForVolumeDetails(line);
                return;
            }

            // Settings are reset only at a volume line, so two blocks after one volume line build
            // up into one string.
            string volAutoDeleteSettings = match.Groups["settings"].ToString().Trim();
            if (volAutoDeleteSettings != string.Empty)
            {
                AppendAutoDeleteSettingsWithCommaIfNecessary(volAutoDeleteSettings);
            }
        }
        void AppendAutoDeleteSettingsWithCommaIfNecessary(string settings)
        {
            // Same joining rule as for options: the first value as is, then ", " before each later
            // value unless the text already ends with a comma.
            if (string.IsNullOrEmpty(volumeAutoDeleteSettings))
            {
                volumeAutoDeleteSettings = settings;
            }
            else
            {
                if (volumeAutoDeleteSettings.EndsWith(","))
                {
                    volumeAutoDeleteSettings = volumeAutoDeleteSettings + " " + settings;
                }
                else
                {
                    volumeAutoDeleteSettings = volumeAutoDeleteSettings +
                                               ", " +
                                               settings;
                }
            }
        }

        /// <summary>
        /// Works like the autodelete handler but fills the autosize string.
        /// </summary>
        void LookForVolumeAutoSizeSettings(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                SetVolumeAutoSizeSettings();
                return;
            }
            Match match = VolStatusFormat1.LookForVolumeAutoDeleteAndSizeSettings.Match(line);
            if (match.Success == false)
            {
                SetVolumeAutoSizeSettings();
                LookForVolumeDetails(line);
                return;
            }

            string volAutoSizeSettings = match.Groups["settings"].ToString().Trim();
            if (volAutoSizeSettings != string.Empty)
            {
                AppendAutoSizeSettingsWithCommaIfNecessary(volAutoSizeSettings);
            }
        }
        void AppendAutoSizeSettingsWithCommaIfNecessary(string settings)
        {
            if (string.IsNullOrEmpty(volumeAutoSizeSettings))
            {
                volumeAutoSizeSettings = settings;
            }
            else
            {
                if (volumeAutoSizeSettings.EndsWith(","))
                {
                    volumeAutoSizeSettings = volumeAutoSizeSettings + " " + settings;
                }
                else
                {
                    volumeAutoSizeSettings = volumeAutoSizeSettings +
                                             ", " +
                                             settings;
                } 
            }
        }

        void SetVolumeAutoDeleteSettings()
        {
            // Settings go to the volume named by the latest volume line, not to any name in the
            // header line. If that volume has no row, nothing is stored.
            VolumeRow vol = Parser.Model.Volume.FindVolumeOwnedByController(volumeName, SendingController.ControllerId);
            if (vol != null)
            {
                vol.CommaDelimitedSnapshotAutoDeleteSettings = volumeAutoDeleteSettings;
            }
        }

        void SetVolumeAutoSizeSettings()
        {
            // Overwrites the autosize column each time it is called, with the full string
            // collected so far.
            VolumeRow vol = Parser.Model.Volume.FindVolumeOwnedByController(volumeName, SendingController.ControllerId);
            if (vol != null)
            {
                vol.CommaDelimitedVolAutoSizeSettings = volumeAutoSizeSettings;
            }
        }

    }   // ParsesVolStatus
}   // GaldaLor.Synergy.ASUP.Parsing

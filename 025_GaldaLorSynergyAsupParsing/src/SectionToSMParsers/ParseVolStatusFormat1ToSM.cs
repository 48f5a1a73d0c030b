/*
 * Reads the format-1 vol status text line by line, creating or updating one Volume per volume
 * block with its status and option dictionaries, its aggregate and its UUID. A volume header line
 * starts a block and switches to collecting continuation status and option lines. The block is
 * written out when a containing-aggregate line or the next volume header arrives. Headers for
 * snapshot autodelete and autosize settings switch to handlers that add settings to the most
 * recently written volume, and any line those handlers don't recognize goes back to volume header
 * matching.
 */
using System;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class ParseVolStatusFormat1ToSM : ParseAsupSectionsToSM
  {
    #region Constructor

    public ParseVolStatusFormat1ToSM(AsupToSMParser parser, string volStatus) : base(parser, volStatus)
    {
      NextLineHandler = LookForVolumeDetails;
    }

    #endregion

    #region Private Methods

    private void LookForVolumeDetails(string line)
    {
      if(line == null)
        return;

      // Settings headers are checked before volume matching, so they never become volume rows.
      if(line.Contains("Snapshot autodelete settings for"))
      {
        NextLineHandler = LookForVolumeAutoDeleteSettings;
        return;
      }
      if(line.Contains("Volume autosize settings"))
      {
        NextLineHandler = LookForVolumeAutoSizeSettings;
        return;
      }
      ExtractVolumeInfo(line.Trim());
    }

    private void ExtractVolumeInfo(string line)
    {
      Match match = VolStatusFormat1.LookForVolumeDetails.Match(line);
      if(!match.Success)
        return;

      volumeName = match.Groups["vol"].ToString().Trim();
      volumeState = match.Groups["state"].ToString().Trim();
      traditionalVolume = false;

      // Per-volume state is reset so values from the previous volume don't carry over; the header
      // line's own status and options then start the new dictionaries.
      volumeOptions = null;
      volumeStatus = null;
      newlyCreatedVolume = null;

      uuid = string.Empty;
      
      AddVolumeStatusAndOptions(match.Groups["status"].ToString(), match.Groups["options"].ToString());

      // Any state other than online, compared case-insensitively, only produces a warning; the
      // volume is still recorded.
      if(volumeState.ToLower() != "online")
      {
        Messenger.AddWarning("volume in restricted, iron_restricted, or offline state ({0} is {1})", volumeName, volumeState);
      }

      NextLineHandler = LookForStatusAndOptions;
    }

    private void LookForStatusAndOptions(string line)
    {
      if(line == null)
        return;

      //Look for the UUID
      Match uuidmatch = VolStatusFormat2.LookForVolumeUUID.Match(line);
      // The UUID is looked for on every continuation line, and the same line can still be parsed
      // for status and options below.
      if(uuidmatch.Success)
      {
        uuid = uuidmatch.Groups["uuid"].ToString();
      }

      Match aggrmatch = VolStatusFormat1.LookForContainingAggregate.Match(line);
      Match volMatch = VolStatusFormat1.LookForVolumeDetails.Match(line);
      // A containing-aggregate line ends the block, and so does a new volume header, which ends a
      // block that had no aggregate line.
      if(aggrmatch.Success || volMatch.Success)
      {
        // volumeStatus is not null here, because ExtractVolumeInfo fills it before installing this
        // handler.
        if(volumeStatus.ContainsKey("trad"))
        {
          traditionalVolume = true;
        }
        string aggrName = string.Empty;

        if(aggrmatch.Success)
        {
          // <N/A> means no aggregate, so the name stays empty.
          if(aggrmatch.Groups["aggr"].Value.Trim() == "<N/A>")
          {
            aggrName = string.Empty;
          }
          else
          {
            aggrName = aggrmatch.Groups["aggr"].Value;
          }
        }
        
        InsertVolumeRow(aggrName);
        NextLineHandler = LookForVolumeDetails;
        // When the block ended on the next volume's header, that line is fed back to header
        // matching so the new volume isn't skipped.
        if(!aggrmatch.Success)
        {
          LookForVolumeDetails(line);
        }
      }
      else
      {
        ExtractStatusAndOptions(line);
      }
    }

    private void ExtractStatusAndOptions(string line)
    {
      Match match = VolStatusFormat1.LookForVolumeStatusAndOptions.Match(line);
      if(!match.Success)
        return;

      AddVolumeStatusAndOptions(match.Groups["status"].ToString(), match.Groups["options"].ToString());
    }

    /// <summary>
    /// Adds to the current volume's dictionaries, creating them on first use.
    /// </summary>
    private void AddVolumeStatusAndOptions(string volStatus, string volOption)
    {
      InitializeOptionDictionaryIfNecessary();

      this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(volStatus, volumeStatus);
      this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(volOption, volumeOptions);
    }

    private void InitializeOptionDictionaryIfNecessary()
    {
      if(volumeStatus == null) volumeStatus = new OptionDictionary();
      if(volumeOptions == null) volumeOptions = new OptionDictionary();
    }

    /// <summary>
    /// Reuses a volume the sending controller already owns, keeping its aggregate. Otherwise it
    /// looks up the aggregate by name, and creates one on the sending controller when the name is
    /// non-empty. A traditional volume uses its own name as the aggregate name. A non-traditional
    /// volume with no aggregate aborts the parse with a refusal. Status and options are replaced,
    /// not merged, with this block's dictionaries.
    /// </summary>
    private void InsertVolumeRow(string aggrName)
    {
      if(traditionalVolume)
      {
        aggrName = volumeName;
      }
      newlyCreatedVolume = this.ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, volumeName);

      Aggregate aggregate=null;
      if(newlyCreatedVolume!=null)
      {
        aggregate = newlyCreatedVolume.Aggregate;
      }
      else
      {
        aggregate = this.ParserHelper.FindAggregateOwnedByController(SendingController.ImportedSystemID, aggrName);
      }
      if(aggregate == null && !string.IsNullOrEmpty(aggrName))
      {
        aggregate = CreateAggregateOnOurController(aggrName);
      }
      if(traditionalVolume.Equals(false) && aggregate == null)
      {
          throw Messenger.MakeRefusalException("can't find owning aggregate ({0})", volumeName);
      }
      if(newlyCreatedVolume == null)
      {
        newlyCreatedVolume = new Volume
        {
              Name = volumeName,
              Aggregate = aggregate,
              Model = Parser.ScenarioModel
            };
      }
      newlyCreatedVolume.Status = volumeStatus;
      newlyCreatedVolume.Options = volumeOptions;

      // Only the first volume seen for a UUID is recorded, and an empty UUID records nothing.
      if(!string.IsNullOrEmpty(uuid))
      {
        if(!Parser.VolumeByUUID.ContainsKey(uuid))
        {
          Parser.VolumeByUUID.Add(uuid, newlyCreatedVolume);
        }
      }
    }

    private Aggregate CreateAggregateOnOurController(string aggrName)
    {
      return new Aggregate()
      {
        Name = aggrName,
        Controller = SendingController
      };
    }

    /// <summary>
    /// Empty lines are skipped without leaving this state, and a line that isn't a setting returns
    /// to volume header matching. Settings go to newlyCreatedVolume, the volume written most
    /// recently.
    /// </summary>
    private void LookForVolumeAutoDeleteSettings(string line)
    {
      if(String.IsNullOrEmpty(line))
        return;
      Match match = VolStatusFormat1.LookForVolumeAutoDeleteAndSizeSettings.Match(line);
      if(!match.Success)
      {
        LookForVolumeDetails(line);
        return;
      }
      this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(match.Groups["settings"].ToString().Trim(),
                                                         newlyCreatedVolume.SnapshotAutoDeleteSettings);
    }

    /// <summary>
    /// Follows the same flow as the autodelete handler but fills AutoGrowSettings.
    /// </summary>
    private void LookForVolumeAutoSizeSettings(string line)
    {
      if(string.IsNullOrEmpty(line))
        return;
      Match match = VolStatusFormat1.LookForVolumeAutoDeleteAndSizeSettings.Match(line);
      if(!match.Success)
      {
        LookForVolumeDetails(line);
        return;
      }
      this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(match.Groups["settings"].ToString().Trim(),
                                                         newlyCreatedVolume.AutoGrowSettings);
    }

      /// <summary>
      /// These fields hold the volume block being read. newlyCreatedVolume stays set after its row
      /// is written so the settings handlers can still reach it.
      /// </summary>
      private string volumeName;
      private string volumeState;
      private OptionDictionary volumeStatus;
      private OptionDictionary volumeOptions;
      private bool traditionalVolume;
      private Volume newlyCreatedVolume;
      private string uuid;

      #endregion


  }
}

/*
 * Builds or updates volumes from a volume status listing, using a small state machine held in
 * NextLineHandler. It first waits for a name-and-state line, then a status line, then status,
 * option, UUID and containing-aggregate lines. After that it reads autosize and autodelete
 * settings until a line starting "Hybrid Cache" sends it back to wait for the next volume. Every
 * handler writes to the volume in newlyCreatedVolume, so the later stages rely on a name line
 * having set it. currentLineContains records which option dictionary the last labelled line
 * filled, so unlabelled continuation lines go to the same one.
 */
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Asup.Parsing.Expressions.VolStatusFormat2;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseVolStatusFormat2ToSM : ParseAsupSectionsToSM
    {
       /// <summary>
       /// Reset to false for each new volume. While it is false, a volume with no aggregate is
       /// refused in AssignAggregateToVolume.
       /// </summary>
       private bool traditionalVolume = false;
       /// <summary>
       /// Holds the volume being filled: the one the sending controller already owns if the model
       /// has it, otherwise a new one.
       /// </summary>
       private Volume newlyCreatedVolume;
       private string currentLineContains;
       public ParseVolStatusFormat2ToSM(AsupToSMParser parser, string volStatus)
           : base(parser, volStatus)
       {
           this.NextLineHandler = this.LookForVolumeNameAndState;
       }

       private void LookForVolumeNameAndState(string line)
       {
           if(line == null)
               return;

           ExtractVolumeNameAndState(line.Trim());
       }

       private void ExtractVolumeNameAndState(string line)
       {
           Match match = Expressions.VolStatusFormat2.LookForVolumeNameAndState.Match(line);
           if(!match.Success)
               return;

           traditionalVolume = false;
           string volumeName = match.Groups["vol"].ToString().Trim();
           string volumeState = match.Groups["state"].ToString().Trim();

            FindAndCreateVolumeIfNotExist(volumeName);

           // Any state other than online, compared case-insensitively, only adds a warning; the
           // volume is still parsed.
           if(volumeState.ToLower() != "online")
               Messenger.AddWarning("volume in restricted, iron_restricted, or offline state ({0} is {1})", volumeName, volumeState);

           this.NextLineHandler = this.LookForVolumeStatus;
       }

       private void FindAndCreateVolumeIfNotExist(string name)
       {
           newlyCreatedVolume = this.ParserHelper.FindVolumeOwnedByController(SendingController.ImportedSystemID, name);

           if (newlyCreatedVolume == null)
               newlyCreatedVolume = new Volume { Name = name, Model = SendingController.Model };
       }

       private void LookForVolumeStatus(string line)
       {
           if(line == null)
               return;

           // Lines before the status line are ignored, and this handler stays active until one
           // matches.
           Match match = Expressions.VolStatusFormat2.LookForVolumeStatus.Match(line);

           if(match.Success)
           {
               string volumeStatus = match.Groups["status"].Value;

               currentLineContains = "Status";
               AddItemsToOptionDictionary(volumeStatus, currentLineContains);
               this.NextLineHandler = this.LookForVolumeStatusOrOptions;
           }
       }

       private void LookForVolumeStatusOrOptions(string line)
       {
           if (line == null)
               return;

           Match matchVolumeUUID = LookForVolumeUUID.Match(line);
           if (matchVolumeUUID.Success)
           {
               string uuid = matchVolumeUUID.Groups["uuid"].ToString();
               // The first volume seen for a UUID keeps the entry; a later volume with the same
               // UUID is not registered.
               if (!Parser.VolumeByUUID.ContainsKey(uuid))
                   Parser.VolumeByUUID.Add(uuid, newlyCreatedVolume);
           }

           // UUID lines stop here, so they are never read as options or status.
           if (line == null || line.Contains("Volume UUID:"))
               return;

           Match optionsMatch = LookForVolumeOptions.Match(line);
           Match containingAggregateMatch = Expressions.VolStatusFormat1.LookForContainingAggregate.Match(line);
           Match statusOrOptionsMatch = Expressions.VolStatusFormat2.LookForVolumeStatusOrOptions.Match(line);
           

           // The checks run in a fixed order. A containing-aggregate match ends this stage. The
           // options pattern is tried next. The generic pattern is tried last and appends to
           // whichever dictionary currentLineContains names.
           if(containingAggregateMatch.Success)
           {
               string aggr = string.Empty;
               aggr = containingAggregateMatch.Groups["aggr"].Value;
               // "<N/A>" becomes empty, so no aggregate is looked up unless the volume's status
               // has a "trad" key.
               if(aggr.Trim() == "<N/A>")
                   aggr = string.Empty;
               AssignAggregateToVolume(aggr);

               this.NextLineHandler = this.LookForVolumeAutoSizeOrAutoDeleteSettings;
           }
           else if(optionsMatch.Success)
           {
               currentLineContains = "Options";
               AddItemsToOptionDictionary(optionsMatch.Groups["options"].Value, currentLineContains);
           }
           else if(statusOrOptionsMatch.Success)
           {
               AddItemsToOptionDictionary(statusOrOptionsMatch.Groups["status_or_options"].Value, currentLineContains);
           }
       }

        /// <summary>
        /// When the volume's Status has a "trad" key, the volume's own name is used as the
        /// aggregate name. An aggregate already set on the volume is kept. Otherwise the aggregate
        /// found for the sending controller is used, or failing that a newly built one. With no
        /// aggregate and an empty name, a refusal exception is thrown while traditionalVolume is
        /// false.
        /// </summary>
        private string AssignAggregateToVolume(string aggrName)
       {
           if (newlyCreatedVolume.Status.ContainsKey("trad"))
               aggrName = newlyCreatedVolume.Name;

           Aggregate aggr = newlyCreatedVolume.Aggregate;
            if (aggr == null && !string.IsNullOrEmpty(aggrName))
                aggr = this.ParserHelper.FindAggregateOwnedByController(SendingController.ImportedSystemID, aggrName)
                       ?? this.CreateAggregateOnOurController(aggrName);

           if (false == traditionalVolume && aggr == null)
               throw Messenger.MakeRefusalException("can't find owning aggregate ({0})", newlyCreatedVolume.Name);

           newlyCreatedVolume.Aggregate = aggr;
            return aggrName;
        }

       private void LookForVolumeAutoSizeOrAutoDeleteSettings(string line)
       {
           if(line == null)
               return;

           // A line starting "Hybrid Cache" after trimming ends this volume's block, and the line
           // itself is not parsed.
           if (line.Trim().StartsWith("Hybrid Cache")) {
                NextLineHandler = this.LookForVolumeNameAndState;
                return;
            }

           Match autoSizeSettingsMatch = Expressions.VolStatusFormat2.LookForVolumeAutoSizeSettings.Match(line);
           Match autoDeleteSettingsMatch = LookForVolumeAutoDeleteSettings.Match(line);
           Match keyValuePairMatch = LookForCommaDelimitedKeyValuePair.Match(line);

           // Labelled autosize and autodelete lines choose the target dictionary. Plain key-value
           // lines continue the last one, which is still "Options" or "Status" from the previous
           // stage if no labelled line has come yet.
           if(autoSizeSettingsMatch.Success)
           {
               currentLineContains = "AutoSize";
               AddItemsToOptionDictionary(autoSizeSettingsMatch.Groups["settings"].Value, currentLineContains);
           }
           else if(autoDeleteSettingsMatch.Success)
           {
               currentLineContains = "AutoDelete";
               AddItemsToOptionDictionary(autoDeleteSettingsMatch.Groups["settings"].Value, currentLineContains);
           }
           else if (keyValuePairMatch.Success)
           {
               AddItemsToOptionDictionary(keyValuePairMatch.Groups["keyvaluepairs"].Value, currentLineContains);
           }
       }

       private Aggregate CreateAggregateOnOurController(string aggrName)
       {
           // Builds an aggregate with the given name, owned by the sending controller.
           Aggregate aggr = new Aggregate()
           {
               Name = aggrName,
               Controller = SendingController
           };

           return aggr;
       }

       private void AddItemsToOptionDictionary(string items, string optionDictionaryName)
       {
           // A name outside these four cases adds nothing.
           switch (optionDictionaryName)
           {
               case "Status":
                   this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(items, newlyCreatedVolume.Status);
                   break;
               case "Options":
                   this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(items, newlyCreatedVolume.Options);
                   break;
               case "AutoDelete":
                   this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(items, newlyCreatedVolume.SnapshotAutoDeleteSettings);
                   break;
               case "AutoSize":
                   this.ParserHelper.AddKeyValuePairToRespectiveOptionDictionary(items, newlyCreatedVolume.AutoGrowSettings);
                   break;
           }
       }
    }
}

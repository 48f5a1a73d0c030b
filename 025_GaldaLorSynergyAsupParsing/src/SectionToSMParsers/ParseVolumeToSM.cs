/*
 * Attaches volume rows from an XML ASUP section to the scenario model. Each row's tags are read,
 * and its vserver is found by name or created under the sending controller's cluster. Rows whose
 * type or style is infinitevol create an InfiniteVolume, unless one of that name exists, and
 * register it in Parser.VolumeByUUID. Other rows only update an existing volume, found by UUID and
 * then by name, and record it in Parser.ConstituentsByMSID for ParseRepositoryConstituentToSM.
 */
using System;
using System.Xml;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseVolumeToSM : ParseAsupXmlSectionsToSM
    {
        public ParseVolumeToSM(AsupToSMParser parser, string volumeInfo)
            :base(parser, volumeInfo)
        {
            foreach (XmlNode node in asupRows)
            {
                ExtractVolumeInfoFromNode(node);
            }
        }

        private void ExtractVolumeInfoFromNode(XmlNode node)
        {
            string vServerName  = FindTagValueFromNode("vserver", node);
            string volumeName   = FindTagValueFromNode("volume", node);
            string msid         = FindTagValueFromNode("msid", node);
            string containingAggregate = FindTagValueFromNode("aggregate", node);
            string state        = FindTagValueFromNode("state", node);
            string type         = FindTagValueFromNode("type", node);
            string volumeStyle  = FindTagValueFromNode("style", node);
            string volumeSecurityStyle  
                                = FindTagValueFromNode("security-style", node);
            string junctionPath = FindTagValueFromNode("junction-path", node);
            string size         = FindTagValueFromNode("size", node);
            string spaceGuarantee 
                                = FindTagValueFromNode("space-guarantee", node);
            string snapReserve  = FindTagValueFromNode("pcnt_snap_space", node);
            string volumeUUID   = FindTagValueFromNode("vol_uuid", node);

            VServer vServer = ParserHelper.FindVServerByName(vServerName);
            Volume volume   = FindVolumeByUUID(volumeUUID);

            //Create VServer if there is none.
            if (vServer == null)
            {
                vServer = new VServer
                              {
                                  Cluster = SendingController.StorageSystem.Cluster,
                                  Model = Parser.ScenarioModel,
                                  Name  = vServerName
                              };
            }

            //There maybe an existing volume
            InfiniteVolume iVolume = null;

            // A row with a null or empty type stops here, after any vserver has been created.
            if (!string.IsNullOrEmpty(type))
            {
                if (type.Equals("infinitevol") || volumeStyle.Equals("infinitevol"))
                {
                    // The existing-name check spans the whole model, not one vserver. A match
                    // leaves that infinite volume unchanged.
                    var iVol = ScenarioModel.OfType<InfiniteVolume>().Where(
                                v => v.Name.Equals(volumeName)).FirstOrDefault();

                    if (iVol == null)
                    {
                        // Size is parsed as a whole byte count. The snap reserve drops everything
                        // from its last percent sign, so "5%" becomes 5.
                        iVolume = new InfiniteVolume
                        {
                            VServer = vServer,
                            Type = Volume.VolumeType.InfiniVol,
                            ProvisionedSize_Bytes = Convert.ToInt64(size),
                            Name = volumeName,
                            SnapReserve_Pct = Int32.Parse(snapReserve.Remove(snapReserve.LastIndexOf("%"))),
                            SecurityStyle = volumeSecurityStyle,
                            JunctionPath = junctionPath
                        };

                        // If the UUID is already registered, the earlier volume stays in the map.
                        if (!Parser.VolumeByUUID.ContainsKey(volumeUUID))
                            Parser.VolumeByUUID.Add(volumeUUID, iVolume);
                    }
                }
                else
                {
                    // A UUID hit is final, and the name lookup below is skipped.
                    if (volume != null)
                    {
                        AssignVolumeProperties(volume, msid, volumeSecurityStyle, vServer);
                        return;
                    }

                    //If UUID is null or not available, get the volume by Name
                    volume = ParserHelper.FindVolumeByName(volumeName);

                    // Rows that are not infinitevol never create a volume, so a row whose volume
                    // is not already in the model is dropped.
                    if (volume != null)
                        AssignVolumeProperties(volume, msid, volumeSecurityStyle, vServer);
                }
            }
        }

        /// <summary>
        /// Overwrites the volume's vserver and security style. For a repeated msid, the latest
        /// volume replaces the earlier entry.
        /// </summary>
        private void AssignVolumeProperties(Volume volume, string msid, string volumeSecurityStyle, VServer vserver)
        {
            volume.VServer = vserver;
            volume.SecurityStyle = volumeSecurityStyle;

            //This list will be used by repository constituent parser, to update volume user actual name.
            if (!Parser.ConstituentsByMSID.ContainsKey(msid))
                Parser.ConstituentsByMSID.Add(msid, volume);
            else
                Parser.ConstituentsByMSID[msid] = volume;
        }

        /// <summary>
        /// Returns null when the UUID was never registered, which sends rows that are not
        /// infinitevol on to the name lookup.
        /// </summary>
        private Volume FindVolumeByUUID(string uuid)
        {
            if (Parser.VolumeByUUID.ContainsKey(uuid))
                return Parser.VolumeByUUID[uuid];
            else
                return null;
        }
    }
}

/*
 * Turns each row of the vserver XML section into a VServer in the scenario model, reusing one with
 * the same name if present. It copies the row's security style, language and name-service and
 * name-mapping switch values onto the vserver, and the security style and language onto its root
 * volume. The constructor processes every row of asupRows, so the model is updated as soon as the
 * parser is built.
 */
using System;
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class ParseVServerInfoToSM : ParseAsupXmlSectionsToSM
  {
    #region Constructor
    public ParseVServerInfoToSM(AsupToSMParser parser, string vserverInfo) : base(parser, vserverInfo)
    {
      foreach (var node in asupRows)
      {
        this.ExtractVserverInfoFromNode(node);
      }
    }
    #endregion

    private void ExtractVserverInfoFromNode(XmlNode node)
    {
      var vserverName = FindTagValueFromNode("vserver", node);
      var rootVolumeName = FindTagValueFromNode("rootvolume", node);
// ReSharper disable UnusedVariable
      var rootAggregateName = FindTagValueFromNode("aggregate", node);
      var securityStyle = FindTagValueFromNode("rootvolume-security-style", node);
      var language = FindTagValueFromNode("language", node);
// ReSharper restore UnusedVariable
// ReSharper disable UnusedVariable
      var nsSwitch = FindTagValueFromNode("ns-switch", node);
      var nmSwitch = FindTagValueFromNode("nm-switch", node);
// ReSharper restore UnusedVariable
      var sType = FindTagValueFromNode("type", node);
      if(sType.ToLower().Equals("cluster")) //Older 7-Mode systems enter type 'cluster' which really means 'data'
      {
        sType = "data";
      }
      var uuid = FindTagValueFromNode("vserv_uuid", node);

      // The lookup is by name alone, across the whole model.
      var vServer = Parser.ScenarioModel.OfType<VServer>().Where(v => v.Name.Equals(vserverName)).FirstOrDefault();
      if (vServer == null)
      {
        // Enum.Parse is called without ignoring case, so it throws when the type text isn't
        // exactly a VServerType member name.
        vServer = new VServer
        {
          Cluster = SendingController.StorageSystem.Cluster,
          Model = SendingController.Model,
          Name = vserverName,
          VserverType = (VServerType)Enum.Parse(typeof(VServerType), sType)
        };
        // The UUID map is only filled when a vserver is created, and the first vserver seen for a
        // UUID keeps the entry.
        if (!Parser.VServerByUUID.ContainsKey(uuid))
        {
          Parser.VServerByUUID[uuid] = vServer;
        }
      }

      Volume rootVolume = null;
      rootVolume = this.ParserHelper.FindVolumeByName(rootVolumeName);
      if (rootVolume != null)
      {
        rootVolume.SecurityStyle = securityStyle;
        // An earlier value for language is overwritten, so this section's value wins.
        if (!rootVolume.Options.ContainsKey("language"))
          //Fix in case we set this earlier with bogus information
        {
          rootVolume.Options.Add("language", language);
        }
        else
        {
          rootVolume.Options["language"] = language;
        }
      }
      // The root volume is assigned even when it was not found, leaving it null. The other
      // settings are copied onto found and new vservers alike.
      vServer.RootVolume = rootVolume;
      vServer.SecurityStyle = securityStyle;
      vServer.NmSwitch = nmSwitch;
      vServer.NsSwitch = nsSwitch;
      vServer.Language = language;
    }

  }
}

/*
 * Reads each row of the logical interface XML section, resolving the owning vserver by name and
 * the home port among the sending controller's ports, and builds a LIF from the row. Rows with an
 * IP address produce a LIF carrying the address and netmask. Rows with a WWPN produce a LIF
 * without them and write the WWPN onto the home port's Address. The constructor processes all
 * rows.
 */
using System.Linq;
using System.Xml;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class ParseVirtualInterfaceToSM: ParseAsupXmlSectionsToSM
  {
    #region Constructors

    public ParseVirtualInterfaceToSM(AsupToSMParser parser, string lifInfo): base(parser, lifInfo)
    {
      foreach(var node in asupRows)
      {
        this.ExtractLIFInfoFromNode(node);
      }
    }
    #endregion

    #region Private methods

    private void ExtractLIFInfoFromNode(XmlNode node)
    {
      var vServerName = this.FindTagValueFromNode("vif_vserver", node);
      var lifName = this.FindTagValueFromNode("vif_vif", node);
      var lifRole = this.FindTagValueFromNode("vif_role", node);
// ReSharper disable UnusedVariable
      var homeNode = this.FindTagValueFromNode("vif_home_node", node);
      var homePort = this.FindTagValueFromNode("vif_home_port", node);
      var lifAddress = this.FindTagValueFromNode("vif_address", node);
      var lifNetMask = this.FindTagValueFromNode("vif_netmask", node);
      var fcWwpn = this.FindTagValueFromNode("vif_wwpn", node);
// ReSharper restore UnusedVariable

      var vServer = this.ParserHelper.FindVServerByName(vServerName);
      // Ports are looked up by name on the sending controller only; the result is null when the
      // home port isn't one of its ports.
      var port = SendingController.Ports.Where(p => p.Name.Equals(homePort)).FirstOrDefault();
      LIF lif = null;
      // Rows without a LIF name produce nothing.
      if (!string.IsNullOrEmpty(lifName))
      {
        if (!string.IsNullOrEmpty(lifAddress))
        {
          lif = new LIF
                  {
                    Name = lifName,
                    VServer = vServer,
                    LIFRole = GetLIFRole(lifRole),
                    Port = port,
                    IPAddress = lifAddress,
                    IPNetmask = lifNetMask,
                    Model = SendingController.Model
                  };
        }
        // The WWPN check doesn't depend on the address check, so a row with both builds both
        // objects.
        if (!string.IsNullOrEmpty(fcWwpn))
        {
          lif = new LIF
                  {
                    Name = lifName,
                    VServer = vServer,
                    LIFRole = GetLIFRole(lifRole),
                    Port = port,
                    Model = SendingController.Model
                  };
          if(lif.Port != null)
          {
            (lif.Port as PhysicalPortBase).Address = fcWwpn;
          }
        }

      }
    }

    /// <summary>
    /// Maps the role text by exact, case-sensitive match. Empty or unrecognized roles fall back to
    /// data, e.g. "node-mgmt" gives nodeManagement but "Node-Mgmt" gives data.
    /// </summary>
    private LIF.LIFRoleType GetLIFRole(string role)
    {
      if (!string.IsNullOrEmpty(role))
      {
        switch (role)
        {
          case "data":
            return LIF.LIFRoleType.data;
          case "cluster":
            return LIF.LIFRoleType.cluster;
          case "node-mgmt":
            return LIF.LIFRoleType.nodeManagement;
          case "intercluster":
            return LIF.LIFRoleType.intercluster;
          case "cluster-mgmt":
            return LIF.LIFRoleType.clusterManagement;
        }
      }
      return LIF.LIFRoleType.data;
    }
    #endregion
  }
}

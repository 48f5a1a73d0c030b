using System;
using GaldaLor.Synergy.CommonMath;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// Bridge port links are kept in a single Ports string, in the form
    /// ControllerImportedSystemID=Port1|Port2;..., keyed by the controller's ImportedSystemID.
    /// </summary>
    public static class ExtendsBridgeRow
    {
        /// <summary>
        /// Adds the Ports column if it doesn't exist to the Bridge.  It will be blank if it doesn't exist
        /// This is intended to be used when importing.  If there is a mismatch in the versions exported and imported then the column will not exist.
        /// The null seems to just be a place holder to indicate that we really need the column to exist.
        /// </summary>
        /// <param name="bridgeRow"></param>
        public static void InitializeImportedPortColumnIfNecessary(this PortableModel.BridgeRow bridgeRow)
        {
            // A typed DataSet row throws when a null column is read, so Ports must hold a value
            // before it is parsed.
            if (bridgeRow.IsPortsNull())
            {
                bridgeRow.Ports = string.Empty;
            }
        }

        #region Ports Related
        /// <summary>
        /// Registers that the bridge has a relationship with the controller on a specific port.
        /// </summary>
        /// <param name="bridgeRow"></param>
        /// <param name="controller"></param>
        /// <param name="port"></param>
        public static void RegisterPortForController(this PortableModel.BridgeRow bridgeRow, PortableModel.ControllerRow controller, string port)
        {
            // This returns a new list parsed from Ports, so adding to it changes nothing until it
            // is written back below.
            List<string> ports = bridgeRow.GetPortsForController(controller);

            //If we already contains the port we need to not do anything.
            if (ports.Contains(port))
            {
                // Returning here stops a port from being stored twice for one controller.
                return;
            }

            //Otherwise add the port to the list
            ports.Add(port);

            // This replaces the whole entry for this controller, and other controllers' entries
            // are kept.
            bridgeRow.SetPortsForController(controller, ports);
        }

        /// <summary>
        /// Returns the list of ports that the bridge knows have relationship with the given controller
        /// </summary>
        /// <param name="bridgeRow"></param>
        /// <param name="controller"></param>
        /// <returns></returns>
        public static List<string> GetPortsForController(this PortableModel.BridgeRow bridgeRow, PortableModel.ControllerRow controller)
        {
            if (bridgeRow.IsPortsNull())
            {
                return new List<string>();
            }

            //This is the dictionary:  ControllerImportedSystemID1=Port1|Port2;ControllerImportedSystemID2=Port3|Port4
            CommaDelimitedDictionary portDic = new CommaDelimitedDictionary(bridgeRow.Ports);
            // Controllers are matched only by ImportedSystemID, so two controllers with the same
            // ID share one port list.
            if (!portDic.ContainsKey(controller.ImportedSystemID))
            {
                return new List<string>();
            }

            return portDic[controller.ImportedSystemID].Split('|').ToList();
        }

        /// <summary>
        /// Overrides the list of ports that the bridge will remember as being connected to the given controller
        /// </summary>
        /// <param name="bridgeRow"></param>
        /// <param name="controller"></param>
        /// <param name="ports"></param>
        public static void SetPortsForController(this PortableModel.BridgeRow bridgeRow, PortableModel.ControllerRow controller, IEnumerable<string> ports)
        {
            // The column is filled first so that the dictionary is never built from a null Ports
            // value.
            bridgeRow.InitializeImportedPortColumnIfNecessary();

            //This is the dictionary:  ControllerImportedSystemID1=Port1|Port2;ControllerImportedSystemID2=Port3|Port4
            CommaDelimitedDictionary portDic = new CommaDelimitedDictionary(bridgeRow.Ports);
            // Port names must not contain '|', ';' or '=', or the stored string will no longer
            // parse back to the same ports.
            string portsStr = string.Join("|", ports.ToArray());

            portDic[controller.ImportedSystemID] = portsStr;
            bridgeRow.Ports = portDic.ToString();
        }
        #endregion
    }
}

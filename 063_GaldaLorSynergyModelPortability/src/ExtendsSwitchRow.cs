using System.Collections.Generic;
using GaldaLor.Synergy.CommonMath;
namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// Switch Ports map each controller port to one switch port, stored as one delimited string.
    /// </summary>
    public static class ExtendsSwitchRow
    {
        /// <summary>
        /// Adds the Ports column if it doesn't exist to the Switch.  It will be blank if it doesn't exist
        /// This is intended to be used when importing.  If there is a mismatch in the versions exported and imported then the column will not exist.
        /// The null seems to just be a place holder to indicate that we really need the column to exist.
        /// </summary>
        /// <param name="switchRow"></param>
        public static void InitializeImportedPortColumnIfNecessary(this PortableModel.SwitchRow switchRow)
        {
            // This gives a null Ports column an empty value so that it can be read and parsed.
            if (switchRow.IsPortsNull())
            {
                switchRow.Ports = string.Empty;
            }
        }

        #region Ports Related
        /// <summary>
        /// Registers a port as belonging to the given switch
        /// </summary>
        /// <param name="switchRow"></param>
        /// <param name="controllerPort"></param>
        /// <param name="switchPort"></param>
        public static void RegisterControllerAndSwitchPort(this PortableModel.SwitchRow switchRow, string controllerPort, string switchPort)
        {
            // The dictionary is freshly parsed and only takes effect through
            // SetPortsForController.
            CommaDelimitedDictionary dictionary = switchRow.GetRegisteredControllerAndSwitchPorts(controllerPort);

            // A controller port maps to a single switch port. The first one registered is kept,
            // and later ones are ignored rather than replacing it.
            if (dictionary.ContainsKey(controllerPort))
            {
                return;
            }

            dictionary.Add(controllerPort, switchPort);
            switchRow.SetPortsForController(dictionary);
        }

        /// <summary>
        /// Returns the controller ports and switch ports that have been registered with the switch
        /// </summary>
        /// <param name="switchRow"></param>
        /// <param name="controllerPort"></param>
        /// <returns></returns>
        public static CommaDelimitedDictionary GetRegisteredControllerAndSwitchPorts(this PortableModel.SwitchRow switchRow, string controllerPort)
        {
            // A null Ports column gives an empty dictionary, so callers can add to it without a
            // null check.
            if (switchRow.IsPortsNull())
            {
                return new CommaDelimitedDictionary();
            }

            return new CommaDelimitedDictionary(switchRow.Ports);
        }

        /// <summary>
        /// Returns the list of switch ports that have been registered with the switch
        /// </summary>
        /// <param name="switchRow"></param>
        /// <returns></returns>
        public static List<string> GetSwitchPorts(this PortableModel.SwitchRow switchRow)
        {
            List<string> returnList = new List<string>();

            if (switchRow.IsPortsNull())
            {
                return returnList;
            }
            CommaDelimitedDictionary dic = new CommaDelimitedDictionary(switchRow.Ports);

            // Only the values are collected. The same switch port appears once for each controller
            // port linked to it.
            foreach (KeyValuePair<string, string> entry in dic)
            {
                returnList.Add(entry.Value);
            }

            return returnList;
        }

        /// <summary>
        /// Overrides the controller ports and switch ports registered with the switch
        /// </summary>
        /// <param name="switchRow"></param>
        /// <param name="ports"></param>
        public static void SetPortsForController(this PortableModel.SwitchRow switchRow, CommaDelimitedDictionary ports)
        {
            // This overwrites every registration with the dictionary given. Pass the full set, not
            // just new entries.
            switchRow.Ports = ports.ToString();
        }
        #endregion
    }
}

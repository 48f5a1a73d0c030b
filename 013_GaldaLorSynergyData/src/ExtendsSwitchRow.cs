using System;
using System.Linq;

namespace GaldaLor.Synergy.Data
{
    public static class ExtendsSwitchRow
    {
        /// <summary>
        /// Returns the environment product data corresponding to this switch row
        /// </summary>
        /// <param name="switchRow">The switch we want the EnvProduct data for</param>
        /// <returns>The EnvProduct data corresponding to the given row</returns>
        public static DM.EnvProductConfigRow GetEnvProductConfigData(this DM.SwitchRow switchRow)
        {
            // An explicit binding wins over name matching; if a switch has several bindings only
            // the first is used.
            DM.BoundEnvSwitchRow bound = switchRow.GetBoundEnvSwitchRows().FirstOrDefault();
            // Fallback picks the first config whose name contains both manufacturer and model,
            // ignoring case, and returns null if none does.
            if (bound == null)
            {
                // no bound config for switch, so find one for which the 'ConfigName' contains the manufacturer and the
                // model name, e.g. "Dell Brocade 8000"
                return
                    LazyDataManagerLoader.DataManager.EnvProductConfig
                        .Where(c => IsConfigMatching(c.ConfigName, switchRow))
                        .FirstOrDefault();
            }

            return bound.EnvProductConfigRow;
        }

        private static bool IsConfigMatching(string configName, DM.SwitchRow switchRow)
        {
            // Both names are lowercased, so "Brocade" matches "brocade"; an empty manufacturer or
            // model would match every config name.
            return configName.ToLower().Contains(switchRow.Manufacturer.ToLower()) &&
                   configName.ToLower().Contains(switchRow.SDS_ModelName.ToLower());
        }
    }
}

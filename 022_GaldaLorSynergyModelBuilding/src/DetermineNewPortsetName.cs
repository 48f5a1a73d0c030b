namespace GaldaLor.Synergy.Model.Building
{
    using GaldaLor.Synergy.Model.Things;
    using System.Linq;

    /// <summary>
    /// To calculate a portset name
    /// </summary>
    public static class DetermineNewPortsetName
    {
        /// <summary>
        /// Return total named portset.
        /// </summary>
        /// <param name="model">the scenario model, will skip unnamed portset</param>
        /// <returns>the of named portset in given scenario model.</returns>
        public static int GetNumberOfNamedPortsetsInScenarioModel(ScenarioModel model)
        {
            // Unnamed portsets, whether null or empty, are left out of the count. Only named ones
            // can clash with a generated name.
            return model.StorageSystems
                .SelectMany<StorageSystem, Portset>(s => s.Controllers
                                                          .SelectMany<Controller, Portset>(c => c.Portsets
                                                                                                 .Where<Portset>(p => (p.Name != null && p.Name.Length > 0))))
                .Count();
        }

        /// <summary>
        /// This API will check the designated portset name is duplicated in the model
        /// </summary>
        /// <param name="model">the scenario model</param>
        /// <param name="portsetName">the portset Name</param>
        /// <returns>true/false</returns>
        public static bool IsDuplicatedPortsetName(ScenarioModel model, string portsetName)
        {
            // break only leaves the controller loop. Later systems are still scanned, which does
            // not change the result.
            bool result = false;
            foreach (StorageSystem system in model.StorageSystems)
            {
                foreach (Controller controller in system.Controllers)
                {
                    // SingleOrDefault throws if one controller holds two portsets with this name.
                    // Matches on different controllers do not throw.
                    if (controller.Portsets
                                  .Where(p => p.Name == portsetName)
                                  .SingleOrDefault() != null)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Determine the auto-generated Portset Name.
        /// The closure is: the returned name is uniq
        /// </summary>
        /// <param name="model">the scenario model</param>
        /// <returns>an uniq portset name</returns>
        public static string DeterminePortsetName(ScenarioModel model)
        {
            int numOfPortsets = GetNumberOfNamedPortsetsInScenarioModel(model);
            // With 2 named portsets the first try is "portset3". The loop below steps upward until
            // a name is free.
            string portsetName = string.Format("portset{0}", numOfPortsets+1);
            while (IsDuplicatedPortsetName(model, portsetName))
            {
                // Increments before formatting, so the first retry produces the same name just
                // tried. The next pass then moves on by one.
                ++numOfPortsets;
                portsetName = string.Format("portset{0}", numOfPortsets);
            }

            return portsetName;
        }
    }
}

/*
 * Finds a controller name that no storage system of the model already uses. The counter starts
 * from the number of controllers with a non-empty name plus one, so unnamed controllers do not
 * raise the starting point. It then climbs while IsDuplicatedControllerName still finds a match.
 */
using System.Linq;

using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    /// <summary>
    /// Produces controller names of the form "galdalorN" unique across all storage systems of the
    /// model.
    /// </summary>
    public static class DetermineNewControllerName
    {
        public static int GetNumberOfNamedControllersInScenarioModel(ScenarioModel model)
        {
            return model.StorageSystems.SelectMany(s => s.Controllers.Where(c => c.Name != null && c.Name.Length > 0))
                                    .Count();
        }

        public static bool IsDuplicatedControllerName(ScenarioModel model, string controllerName)
        {
            bool isDuplicated = false;

            foreach (StorageSystem system in model.StorageSystems)
            {
                // SingleOrDefault throws InvalidOperationException if two controllers in one
                // system already share the name; the first system with a match ends the search.
                Controller controller = (from c in system.Controllers
                                         where c.Name == controllerName
                                         select c).SingleOrDefault();

                if (controller != null)
                {
                    isDuplicated = true;
                    break;
                }
            }

            return isDuplicated;
        }

        public static string DetermineControllerName(ScenarioModel model)
        {
            int nameCtr = GetNumberOfNamedControllersInScenarioModel(model);

            var controllerName = string.Format("galdalor{0}", nameCtr + 1);

            // The first retry formats nameCtr, which now equals the first try's number, so that
            // name is checked twice before moving on: galdalor3, galdalor3, then galdalor4.
            while (IsDuplicatedControllerName(model, controllerName))
            {
                nameCtr++;
                controllerName = string.Format("galdalor{0}", nameCtr);
            }
 
            return controllerName;
        }
    }
}

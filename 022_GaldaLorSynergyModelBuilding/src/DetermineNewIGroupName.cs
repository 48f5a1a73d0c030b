namespace GaldaLor.Synergy.Model.Building
{
    using GaldaLor.Synergy.Model.Things;
    using System.Linq;

    /// <summary>
    /// To calculate a IGroup name
    /// </summary>
    public static class DetermineNewIGroupName
    {
        /// <summary>
        /// This API will check the designated IGroup name is duplicated in the model
        /// </summary>
        /// <param name="model">the scenario model</param>
        /// <param name="igroupName">the IGroup Name</param>
        /// <returns>true/false</returns>
        public static bool IsDuplicatedIGroupName(ScenarioModel model, string igroupName)
        {
            // FirstOrDefault finds any IGroup across all controllers with this name, even when
            // several already share it.
            if (model.StorageSystems
                     .SelectMany(system => system.Controllers)
                     .SelectMany(controller => controller.IGroups)
                     .Where(group => group.Name == igroupName)
                     .FirstOrDefault() != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determine the auto-generated IGroup Name.
        /// The closure is: the returned name is uniq
        /// </summary>
        /// <param name="model">the scenario model</param>
        /// <returns>an uniq igroup name</returns>
        public static string DetermineIGroupName(ScenarioModel model)
        {
            int numOfIGroup = model.StorageSystems
                     .SelectMany(system => system.Controllers)
                     .SelectMany(controller => controller.IGroups)
                     .Count();
            // Starts at count + 1. With 3 IGroups the first try is "igroup4". Deleted groups can
            // leave gaps, so the count alone does not guarantee uniqueness.
            string igroupName = string.Format("igroup{0}", numOfIGroup+1);
            while (IsDuplicatedIGroupName(model, igroupName))
            {
                // Increments before formatting, so after "igroup4" clashes the next try is
                // "igroup4" again, then "igroup5". The repeated check costs one extra pass.
                ++numOfIGroup;
                igroupName = string.Format("igroup{0}", numOfIGroup);
            }
            return igroupName;
        }
    }
}

/*
 * Picks a new cluster name of the form clusterN: N starts at the model's cluster count plus one
 * and counts up while some cluster already holds the name.
 */
using GaldaLor.Synergy.Model.Things;

using System.Linq;

namespace GaldaLor.Synergy.Model.Building
{
    public static class DetermineNewClusterName
    {
        public static bool IsDuplicatedClusterName(ScenarioModel model, string clusterName)
        {
            Cluster duplicated = (from c in model.Clusters
                                  where c.Name == clusterName
                                  select c).SingleOrDefault();

            if (duplicated != null)
                return true;

            return false;
        }

        public static string DetermineClusterName(ScenarioModel model)
        {
            int nameCtr = model.Clusters.Count;

            var clusterName = string.Format("cluster{0}", nameCtr + 1);

            // With clusters cluster1 and cluster3, the first try is cluster3; the first pass sets
            // nameCtr to 3 and retries cluster3, and the second returns cluster4.
            while (IsDuplicatedClusterName(model, clusterName))
            {
                nameCtr++;
                clusterName = string.Format("cluster{0}", nameCtr);
            }

            return clusterName;
        }
    }
}

/*
 * The default site hardware determinator: one GaldaLorSiteSolution per site of the allocator.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class GaldaLorSolutionFactory : IDeterminesSiteHardware
    {
        public IEnumerable<ISiteHardware> DetermineSiteHardwareToMeetCapacityRequirements(SiteAndPoolAllocator allocator, GetsModelHint modelHinter)
        {
            foreach (Site site in allocator.Sites)
            {
                yield return new GaldaLorSiteSolution(site, modelHinter);
            }
        }
    }
}

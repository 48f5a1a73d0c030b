using System;
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsModelObjectsToProvideNaming
    {
        /// <summary>
        /// Gets the new name of an object by number.
        /// </summary>
        public static string DetermineNewName(this BelongsToScenario o)
        {
            // Returned unchanged when the object is neither a Stack nor a Site.
            var name = string.Empty;
            // We have to count the names as we add, but don't count the name unless
            // it is set (we're in effect doing a find/count here.)
            if (o is Stack)
            {
                var stack = (Stack)o;
                // Counts only the named stacks, so the object being named (still without a name)
                // is not counted; with two named stacks the first try is "stack2".
                var stackCounter = stack.StorageSystem.Stacks == null ? 0 :
                                                                  stack.StorageSystem.Stacks.Where(s => !string.IsNullOrEmpty(s.Name)).Count();

                name = string.Format("stack{0}", stackCounter);
                // Gaps from removed or renamed stacks can make the first guess collide, so the
                // number goes up until it is unused.
                while (stack.IsDuplicatedName(name))
                {
                    stackCounter++;
                    name = string.Format("stack{0}", stackCounter);
                }
            }
            else if (o is Site)
            {
                var site = (Site)o;
                // If Model is not a ScenarioModel, scenario is null and the next line throws.
                var scenario = site.Model as ScenarioModel;
                var siteCounter = scenario.Sites == null ? 0 :
                                                           scenario.Sites.Where(s => !string.IsNullOrEmpty(s.Name)).Count();

                name = string.Format("site{0}", siteCounter);
                // As with stacks, the number goes up until no site has the name, e.g. "site1"
                // taken gives "site2".
                while (site.IsDuplicatedName(name))
                {
                    siteCounter++;
                    name = string.Format("site{0}", siteCounter);
                }
            }

            return name;
        }

        public static bool IsDuplicatedName(this Stack stack, string name)
        {
            // Any stack already carrying the name, however many there are, makes it a duplicate.
            if ((stack.StorageSystem.Stacks != null) && stack.StorageSystem.Stacks.Any(s => s.Name == name))
                return true;

            return false;
        }

        public static bool IsDuplicatedName(this Site site, string name)
        {
            var scenario = site.Model as ScenarioModel;
            // A site whose model is not a ScenarioModel never reports a duplicate; SingleOrDefault
            // throws if two sites already share the name.
            if ((scenario != null) && (scenario.Sites != null) && (scenario.Sites.Where(s => s.Name == name).SingleOrDefault() != null))
                return true;

            return false;
        }
    }
}

using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.Model.Building
{
    /// <summary>
    /// Extends various The_____ classes to provide auto-naming
    /// </summary>
    public static class ExtendsToProvideAutonaming
    {
        /// <summary>
        /// Auto-name to the given Aggregate
        /// The closure is: the new auto-name is uniq
        /// </summary>
        /// <param name="aggregate">the aggregate need to be auto-named</param>
        /// <returns>a new aggregate with a unique non-null name</returns>
        public static Aggregate AutoName(this Aggregate aggregate)
        {
            // Returns the same instance after renaming it in place. The name comes from the
            // aggregate's controller, so Controller must be set.
            string newName = aggregate.Controller.DetermineNewAggregateName();
            aggregate.Name = newName;
            return aggregate;
        }

        /// <summary>
        /// Auto-name to the given Volume
        /// The closure is: the new auto-name is uniq
        /// </summary>
        /// <param name="volume">the volume need to be auto-named</param>
        /// <returns>a new volume with a unique non-null name</returns>
        public static Volume AutoName(this Volume volume)
        {
            // Needs both Aggregate and its Controller set, because volume names are decided per
            // controller.
            string newName = volume.Aggregate.Controller.DetermineNewVolName();
            volume.Name = newName;
            return volume;
        }

        /// <summary>
        /// Auto-name to the given Stack
        /// The closure is: the new auto-name is uniq
        /// </summary>
        /// <param name="stack">the stack need to be auto-named</param>
        /// <returns>a new stack with a unique non-null name</returns>
        public static Stack AutoName(this Stack stack)
        {
            // Renames the stack in place and returns it so calls can be chained.
            string newName = stack.DetermineNewName();
            stack.Name = newName;
            return stack;
        }

        /// <summary>
        /// Auto-name to the given Site
        /// The closure is: the new auto-name is uniq
        /// </summary>
        /// <param name="site">The Site that need to be auto-named</param>
        /// <returns>A new Site with a unique non-null name</returns>
        public static Site AutoName(this Site site)
        {
            // Renames the site in place and returns it so calls can be chained.
            string newName = site.DetermineNewName();
            site.Name = newName;
            return site;
        }
    }
}

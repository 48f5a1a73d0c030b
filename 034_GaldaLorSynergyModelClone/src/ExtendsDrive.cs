/*
 * Provides the Clone entry points for a PhysicalDrive and hands the copying to ClonesDrive.
 * RaidGroup copies call the internal one so that their drives join the same context. A drive
 * already cloned in that context is returned instead of being copied again.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public static class ExtendsDrive
    {
        public static PhysicalDrive Clone(this PhysicalDrive source)
        {
            CloneContext context = new CloneContext();
            PhysicalDrive result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static PhysicalDrive Clone(this PhysicalDrive source, CloneContext context = null)
        {
            if (context.CheckAlreadyCloned(source))
            {
                return (PhysicalDrive)context.GetClonedObject(source);
            }

            ClonesDrive clone = new ClonesDrive(source, context);
            PhysicalDrive result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

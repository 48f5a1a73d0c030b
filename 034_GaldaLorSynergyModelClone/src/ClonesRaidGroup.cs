/*
 * Copies a RaidGroup's name, plex number and group number into a new RaidGroup. It also clones
 * each drive of the source through the shared CloneContext. Wire sets the copy's Aggregate from
 * the context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public class ClonesRaidGroup : Clones
    {
        public ClonesRaidGroup(RaidGroup source, CloneContext context = null) : base(source, context)
        {
        }

        private RaidGroup Source
        {
            get { return (RaidGroup)CloneSource; }
        }

        private RaidGroup Destination
        {
            get { return (RaidGroup)CloneDestination; }
        }

        internal override void Wire()
        {
            // The cast expects the resolved parent to be an Aggregate.
            Destination.Aggregate = (Aggregate)CloneContext.ResolveCloneParent(Source.Aggregate);
        }

        public RaidGroup GetResult()
        {
            CloneDestination = CopyOneRaidGroup(Source);
            return Destination;
        }

        private RaidGroup CopyOneRaidGroup(RaidGroup raidGroup)
        {
            RaidGroup toRaidGroup = new RaidGroup()
            {
                Model = raidGroup.Model,
                Name = raidGroup.Name,
                PlexNumber = raidGroup.PlexNumber,
                RaidGroupNumber = raidGroup.RaidGroupNumber,
            };

            // Drives are cloned inside CopyOneRaidGroup, before GetResult stores the copy and
            // before AddCloned, so each drive is registered in the context ahead of this group.
            foreach (PhysicalDrive drive in raidGroup.Drives)
            {
                ExtendsDrive.Clone(drive, CloneContext);
            }

            return toRaidGroup;
        }
    }

    public static class ExtendsRaidGroup
    {
        public static RaidGroup Clone(this RaidGroup source)
        {
            CloneContext context = new CloneContext();
            RaidGroup result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static RaidGroup Clone(this RaidGroup source, CloneContext context = null)
        {
            // A group reached twice in one pass returns the copy made the first time.
            if (context.CheckAlreadyCloned(source))
            {
                return (RaidGroup)context.GetClonedObject(source);
            }

            ClonesRaidGroup clone = new ClonesRaidGroup(source, context);
            RaidGroup result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

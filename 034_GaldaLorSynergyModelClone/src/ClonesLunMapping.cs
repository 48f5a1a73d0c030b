/*
 * Copies a LunMapping's Model and Address into a new mapping, and Wire later sets the copy's Lun
 * from the context. The Lun and IGroup copies reach it through the internal Clone with their own
 * context, so they share its deduplication and wiring.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public class ClonesLunMapping : Clones
    {
        public ClonesLunMapping(LunMapping source, CloneContext context = null) : base(source, context)
        {
        }

        private LunMapping Source
        {
            get { return (LunMapping)CloneSource; }
        }

        private LunMapping Destination
        {
            get { return (LunMapping)CloneDestination; }
        }

        internal override void Wire()
        {
            // Only the Lun link is wired; the mapping's other fields come from CopyOneLunMapping.
            Destination.Lun = (Lun)CloneContext.ResolveCloneParent(Source.Lun);
        }

        public LunMapping GetResult()
        {
            CloneDestination = CopyOneLunMapping(Source);
            return Destination;
        }

        private LunMapping CopyOneLunMapping(LunMapping lunMapping)
        {
            LunMapping toLunMapping = new LunMapping()
            {
                Model = lunMapping.Model,
                Address = lunMapping.Address,
            };

            return toLunMapping;
        }
    }

    public static class ExtendsLunMapping
    {
        public static LunMapping Clone(this LunMapping source)
        {
            // A standalone call copies only this mapping, and its Wire still runs before the
            // result is returned.
            CloneContext context = new CloneContext();
            LunMapping result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static LunMapping Clone(this LunMapping source, CloneContext context = null)
        {
            // Both a Lun and an IGroup can lead here for the same mapping; the second visit gets
            // the first copy.
            if (context.CheckAlreadyCloned(source))
            {
                return (LunMapping)context.GetClonedObject(source);
            }

            ClonesLunMapping clone = new ClonesLunMapping(source, context);
            LunMapping result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

/*
 * Copies a Qtree's name and security style into a new Qtree. It then clones each of the source's
 * Luns in the same CloneContext, and each Lun in turn clones its LunMappings. Wire sets the copy's
 * Volume from the context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public class ClonesQtree : Clones
    {
        public ClonesQtree(Qtree source, CloneContext context = null) : base(source, context)
        {
        }

        private Qtree Source
        {
            get { return (Qtree)CloneSource; }
        }

        private Qtree Destination
        {
            get { return (Qtree)CloneDestination; }
        }

        internal override void Wire()
        {
            Destination.Volume = (Volume)CloneContext.ResolveCloneParent(Source.Volume);
        }

        public Qtree GetResult()
        {
            CloneDestination = CopyOneQtree(Source);

            foreach (Lun lun in Source.Luns)
            {
                // The returned copies are not kept here; they stay in the context, and each Lun
                // copy's Wire later resolves its Qtree through it.
                ExtendsLun.Clone(lun, CloneContext);
            }

            return Destination;
        }

        private Qtree CopyOneQtree(Qtree qtree)
        {
            Qtree toQtree = new Qtree()
            {
                Model = qtree.Model,
                Name = qtree.Name,
                SecurityStyle = qtree.SecurityStyle,
            };

            return toQtree;
        }
    }

    public static class ExtendsQtree
    {
        public static Qtree Clone(this Qtree source)
        {
            CloneContext context = new CloneContext();
            Qtree result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static Qtree Clone(this Qtree source, CloneContext context = null)
        {
            // A qtree met twice in one pass, say from two Luns, resolves to the same copy.
            if (context.CheckAlreadyCloned(source))
            {
                return (Qtree)context.GetClonedObject(source);
            }

            ClonesQtree clone = new ClonesQtree(source, context);
            Qtree result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

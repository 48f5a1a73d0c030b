/*
 * Provides the Clone entry points for a Shelf through ClonesShelf. The public call creates and
 * wires its own CloneContext. The internal call copies a shelf at most once per context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public static class ExtendsShelf
    {
        public static Shelf Clone(this Shelf source)
        {
            CloneContext context = new CloneContext();
            Shelf result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static Shelf Clone(this Shelf source, CloneContext context = null)
        {
            if (context.CheckAlreadyCloned(source))
            {
                return (Shelf)context.GetClonedObject(source);
            }

            ClonesShelf clone = new ClonesShelf(source, context);
            Shelf result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

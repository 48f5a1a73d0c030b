/*
 * Provides the public and internal Clone entry points for Aggregate and hands the copying to
 * ClonesAggregate. The public one creates a CloneContext and wires it after copying. The internal
 * one reuses a copy already made in that context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public static class ExtendsAggregate
    {
        public static Aggregate Clone(this Aggregate source)
        {
            CloneContext context = new CloneContext();
            Aggregate result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static Aggregate Clone(this Aggregate source, CloneContext context = null)
        {
            if (context.CheckAlreadyCloned(source))
            {
                return (Aggregate)context.GetClonedObject(source);
            }

            ClonesAggregate clone = new ClonesAggregate(source, context);
            Aggregate result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

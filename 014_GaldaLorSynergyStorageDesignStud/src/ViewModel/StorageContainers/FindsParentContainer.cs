/*
 * Walks up the storage hierarchy from an object to its enclosing Aggregate, Volume or Qtree,
 * chosen by GetContext's type argument. Each lookup first returns the object itself if it already
 * has the wanted type. Otherwise it resolves the level below and follows that level's parent
 * reference: a Lun leads to its Qtree or Volume, a Qtree to its Volume, and a Volume to its
 * Aggregate.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    using GaldaLor.Synergy.Model;
    using GaldaLor.Synergy.Model.Things;

    public static class FindsParentContainer
    {
        public static TContext GetContext<TContext>(object part) where TContext : class
        {
            var contextType = typeof(TContext);
            if (contextType == typeof(Aggregate))
                return GetAggregate(part) as TContext;
            if (contextType == typeof(Volume))
                return GetVolume(part) as TContext;
            if (contextType == typeof(Qtree))
                return GetQtree(part) as TContext;
            // Type arguments other than these three container types give null.
            return null;
        }

        private static Aggregate GetAggregate(object part)
        {
            return GetParent(part, GetVolume, v => v.Aggregate);
        }

        private static Volume GetVolume(object part)
        {
            // A Qtree, or a Lun whose Qtree is set, yields that qtree's Volume first. A Lun
            // without a Qtree falls back to its own Volume.
            var volume = GetParent(part, GetQtree, q => q.Volume);
            if (volume == null)
                volume = GetParent(part, GetLun, l => l.Volume);
            return volume;
        }

        private static Qtree GetQtree(object part)
        {
            return GetParent(part, GetLun, l => l.Qtree);
        }

        private static Lun GetLun(object part)
        {
            return part as Lun;
        }
        private static TParent GetParent<TParent, TPart>(object part, Func<object, TPart> getPart, Func<TPart, TParent> getParent) where TParent : class
        {
            if (part is TParent)
                return (TParent)part;
            var parentPart = getPart(part);
            if (parentPart == null)
                return null;
            return getParent(parentPart);
        }
    }
}

/*
 * Copies a Lun's path, protocol type, size and reservation flag into a new Lun. It also clones the
 * source's LunMappings through the shared CloneContext. Wire later sets both the Volume and the
 * Qtree of the copy from the context.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public class ClonesLun : Clones
    {
        public ClonesLun(Lun source, CloneContext context = null) : base(source, context)
        {
        }

        private Lun Source
        {
            get { return (Lun)CloneSource; }
        }

        private Lun Destination
        {
            get { return (Lun)CloneDestination; }
        }

        public Lun GetResult()
        {
            CloneDestination = CopyOneLun(Source);

            // A mapping already copied in this pass, for instance through an IGroup, comes back
            // from the context instead of being copied again.
            foreach (LunMapping lunMapping in Source.LunMappings)
            {
                ExtendsLunMapping.Clone(lunMapping, CloneContext);
            }

            return Destination;
        }

        private Lun CopyOneLun(Lun lun)
        {
            Lun toLun = new Lun()
            {
                Model = lun.Model,
                RelativePath = lun.RelativePath,
                MultiProtocolType = lun.MultiProtocolType,
                Size_Bytes = lun.Size_Bytes,
                SpaceReservationIsEnabled = lun.SpaceReservationIsEnabled,
            };
            return toLun;
        }

        internal override void Wire()
        {
            // Parents are resolved here rather than in GetResult because the volume or qtree may
            // be cloned after this Lun in the same pass.
            Destination.Volume = (Volume)CloneContext.ResolveCloneParent(Source.Volume);
            Destination.Qtree = (Qtree)CloneContext.ResolveCloneParent(Source.Qtree);
        }
    }

    public static class ExtendsLun
    {
        public static Lun Clone(this Lun source)
        {
            CloneContext context = new CloneContext();
            Lun result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static Lun Clone(this Lun source, CloneContext context = null)
        {
            // A Lun reached from a Qtree and again elsewhere gets one copy per context.
            if (context.CheckAlreadyCloned(source))
            {
                return (Lun)context.GetClonedObject(source);
            }

            ClonesLun clone = new ClonesLun(source, context);
            Lun result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

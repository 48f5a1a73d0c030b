/*
 * Copies an IGroup's name, OS type, protocol and member list into a new IGroup. It then clones
 * each of the source's LunMappings through the same CloneContext, so one Wire pass sets every
 * parent link. Wire sets the copy's Controller to whatever the context resolves for the source's
 * controller.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public class ClonesIGroup : Clones
    {
        public ClonesIGroup(IGroup source, CloneContext context = null) : base(source, context)
        {
        }

        private IGroup Source
        {
            get { return (IGroup)CloneSource; }
        }

        private IGroup Destination
        {
            get { return (IGroup)CloneDestination; }
        }

        public IGroup GetResult()
        {
            CloneDestination = CopyOneIGroup(Source);

            // The mappings go through the context, so a mapping also reached from its Lun in the
            // same pass is copied only once.
            foreach (LunMapping lunMapping in Source.LunMappings)
            {
                ExtendsLunMapping.Clone(lunMapping, CloneContext);
            }

            return Destination;
        }

        private IGroup CopyOneIGroup(IGroup igroup)
        {
            IGroup toIGroup = new IGroup()
            {
                Model = igroup.Model,
                Name = igroup.Name,
                OSType = igroup.OSType,
                Protocol = igroup.Protocol,
                SpaceDelimitedMemberList = igroup.SpaceDelimitedMemberList,

            };
            return toIGroup;
        }

        internal override void Wire()
        {
            // The resolved parent is cast to Controller, so it must be one.
            Destination.Controller = (Controller)CloneContext.ResolveCloneParent(Source.Controller);
        }
    }


    public static class ExtendsIGroup
    {
        public static IGroup Clone(this IGroup source)
        {
            CloneContext context = new CloneContext();
            IGroup result = Clone(source, context);
            context.Wire();
            return result;
        }

        internal static IGroup Clone(this IGroup source, CloneContext context = null)
        {
            // Returning the earlier copy keeps one clone per source object within a context, which
            // lets a group shared by several paths stay a single object.
            if (context.CheckAlreadyCloned(source))
            {
                return (IGroup)context.GetClonedObject(source);
            }

            ClonesIGroup clone = new ClonesIGroup(source, context);
            IGroup result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}

/*
 * Copies an aggregate's own fields, then clones its RAID groups and volumes into the shared
 * context, and relinks its controller in Wire.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesAggregate : Clones
	{
		public ClonesAggregate(Model.Things.Aggregate source, CloneContext context = null) : base(source, context)
		{}

		private Model.Things.Aggregate Source
		{
			get { return (Aggregate)CloneSource; }
		}

		private Model.Things.Aggregate Destination
		{
			get { return (Aggregate)CloneDestination; }
		}

		public Model.Things.Aggregate GetResult()
		{
			CloneDestination = CopyOneAggregate(Source);
			foreach (var raidGroup in Source.RaidGroups)
			{
				raidGroup.Clone (CloneContext);
			} 
			foreach (var volume in Source.Volumes)
			{
				volume.Clone (CloneContext);
			}
			return Destination;
		}

		private Model.Things.Aggregate CopyOneAggregate(Aggregate aggregate)
		{
			var newAggregate = new Aggregate {
				Model = aggregate.Model,
				Name = aggregate.Name,
				SnapReserve = aggregate.SnapReserve,
				SnapSched = aggregate.SnapSched,
				};
			// Options and Status are not assigned; Inhale fills the new aggregate's own instances
			// from the source's.
			newAggregate.Options.Inhale (aggregate.Options);
			newAggregate.Status.Inhale (aggregate.Status);
			return newAggregate;
		}
			
		internal override void Wire()
		{
			// Uses the cloned controller if one was copied in this context, otherwise the source
			// aggregate's own controller.
			Destination.Controller = (Controller)CloneContext.ResolveCloneParent(Source.Controller);
		}
	}
}

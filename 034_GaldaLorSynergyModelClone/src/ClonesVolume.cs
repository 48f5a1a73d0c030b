/*
 * Copies a volume's size, security, snapshot settings and option sets, clones its qtrees and LUNs
 * into the shared context, and relinks its aggregate in Wire.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesVolume : Clones
	{
		public ClonesVolume(Model.Things.Volume source, CloneContext context = null) : base(source, context)
		{}

		private Model.Things.Volume Source
		{
			get { return (Volume)CloneSource; }
		}

		private Model.Things.Volume Destination
		{
			get { return (Volume)CloneDestination; }
		}


		internal override void Wire()
		{
			// Uses the cloned aggregate if one was copied in this context; otherwise the copy
			// stays on the source's aggregate.
			Destination.Aggregate = (Aggregate)CloneContext.ResolveCloneParent(Source.Aggregate);
		}

		public Model.Things.Volume GetResult()
		{
			CloneDestination = CopyOneVolume(Source);
			foreach (var qtree in Source.Qtrees)
			{
				qtree.Clone(CloneContext);
			}
			foreach (var lun in Source.Luns)
			{
				lun.Clone (CloneContext);
			}
			return Destination;
		}

		private Model.Things.Volume CopyOneVolume(Model.Things.Volume volume)
		{
			var newVolume = new Model.Things.Volume {
				Model = volume.Model,
				Name = volume.Name,
				ProvisionedSize_Bytes = volume.ProvisionedSize_Bytes,
				SecurityStyle = volume.SecurityStyle,
				SnapSched = volume.SnapSched,
				SnapReserve_Pct = volume.SnapReserve_Pct,
				};
			// Each of these four setting groups is filled through Inhale on the new volume's own
			// instance instead of being assigned.
			newVolume.Options.Inhale (volume.Options);
			newVolume.Status.Inhale (volume.Status);
			newVolume.VolAutoSizeSettings.Inhale (volume.VolAutoSizeSettings);
			newVolume.SnapshotAutoDeleteSettings.Inhale (volume.SnapshotAutoDeleteSettings);

			return newVolume;
		}
	}
}

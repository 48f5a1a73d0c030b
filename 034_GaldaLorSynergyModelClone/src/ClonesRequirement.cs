/*
 * Copies a requirement's type identifier, notes, rough size and application-specific options. A
 * requirement has no parent links, so Wire does nothing.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesRequirement : Clones
	{
		public ClonesRequirement(Requirement source, CloneContext context = null) : base(source, context)
		{ }

		private Requirement Source
		{
			get { return (Requirement)CloneSource; }
		}

		private Requirement Destination
		{
			get { return (Requirement)CloneDestination; }
		}

		public Requirement GetResult()
		{
			CloneDestination = CopyOneRequirement(Source);
			return Destination;
		}

		private Requirement CopyOneRequirement(Requirement requirement)
		{
			Requirement newRequirement = new Requirement
				{
					RequirementTypeIdentifier = requirement.RequirementTypeIdentifier,
					Notes = requirement.Notes,
					RoughSize = requirement.RoughSize,
					ApplicationSpecificRequirements = new OptionDictionary (),
				};	

			// The initializer gives the copy its own new OptionDictionary, so Inhale fills that
			// dictionary and not the source's.
			newRequirement.ApplicationSpecificRequirements.Inhale (requirement.ApplicationSpecificRequirements);
			return newRequirement;
		}

		internal override void Wire()
		{
		}
	}
}

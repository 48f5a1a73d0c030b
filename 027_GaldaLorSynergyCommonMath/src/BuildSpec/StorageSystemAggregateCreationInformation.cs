/*
 * Wraps a list of per-controller aggregate creation details; the constructor keeps the caller's
 * list reference, so later changes to that list show here.
 */
namespace GaldaLor.Synergy.CommonMath.BuildSpec
{
	using System.Collections.Generic;
	
	public class StorageSystemAggregateCreationInformation
	{
		public StorageSystemAggregateCreationInformation(List<ControllerAggregateCreationInformation> controllerAggregateCreationInformation)
		{
			this.ControllerAggregateCreationInformation = controllerAggregateCreationInformation;
		}

		public List<ControllerAggregateCreationInformation> ControllerAggregateCreationInformation { get; private set; }
	}
}

/*
 * Gives a message's targets without those that point at the StorageSystem property of a
 * Controller; a StorageSystem target on any other object, or any other property of a Controller,
 * is kept. The filter runs lazily as the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation
{
	public static class SuppressesMessageTargetsBeforeEditorFinding
	{
		public static IEnumerable<MessageTarget> GetFilteredTargets(this Message message)
		{ 
			// skip the storage system property of controllers
			return message.Targets.Where(t => t.TargetPropertyName != "StorageSystem" || !(t.TargetObject is Controller));
		}
	}
}

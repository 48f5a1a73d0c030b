/*
 * Deletes collections of scenario members one by one and keeps an obsolete alias that forwards
 * model clearing to its replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsEnumerationsOfModelObjects
    {
        public static void DeleteAll(this IEnumerable<BelongsToScenario> members)
        {
            // ToList snapshots the members first, so the loop walks a fixed list even if a
            // deletion changes the source collection.
            members.ToList().ForEach(DeleteModelMemberIfStillInModel);
        }

        private static void DeleteModelMemberIfStillInModel(BelongsToScenario member)
        {
            if (member.Model != null) // this should always be true
            {
                member.Delete();
            }
        }

        [Obsolete("Use model.DeleteEverythingExceptRequirementsAndPreservedToolState")]
        public static void ClearStorageSystemInModel(this ScenarioModel model)
        {
            model.DeleteEverythingExceptRequirementsAndPreservedToolState();
        }
    }
}

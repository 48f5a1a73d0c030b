/*
 * Bulk deletion of scenario members, plus an obsolete model-clearing method that forwards to its
 * replacement.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsEnumerationsOfModelObjects
    {
        public static void DeleteAll(this IEnumerable<BelongsToScenario> members)
        {
            // Copies the sequence to a list first, so no deletion runs while the source is still
            // being enumerated.
            members.ToList().ForEach(DeleteModelMemberIfStillInModel);
        }

        private static void DeleteModelMemberIfStillInModel(BelongsToScenario member)
        {
            // Members with no Model are skipped, so members already removed are not deleted twice.
            if (member.Model != null)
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

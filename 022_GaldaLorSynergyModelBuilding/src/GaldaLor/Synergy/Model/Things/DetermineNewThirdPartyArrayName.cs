/*
 * Produces a name made of thirdparty plus a number that no third-party array in the scenario model
 * already uses. The number starts one past the count of named arrays.
 */
using System.Linq;

namespace GaldaLor.Synergy.Model.Things
{
    public static class DetermineNewThirdPartyArrayName
    {
        public static int GetNumberOfNamedArraysInScenarioModel(ScenarioModel model)
        {
            // Arrays with a null or empty name are left out of the count.
            return model.ThirdPartyArrays.Where((array) => (array.Name != null) && (array.Name.Length > 0)).Count();
        }

        public static bool IsDuplicatedArrayName(ScenarioModel model, string arrayName)
        {
            var foundName = false;
            foreach (var a in model.ThirdPartyArrays)
            {
                // String.Equals is ordinal and case-sensitive, so ThirdParty1 does not collide
                // with thirdparty1. Arrays with null names never match.
                if (arrayName.Equals(a.Name))
                {
                    foundName = true;
                    break;
                }
            }

            return foundName;
        }

        public static string DetermineArrayName(ScenarioModel model)
        {
            var arrayCount = GetNumberOfNamedArraysInScenarioModel(model);
            var candidateArrayName = string.Format("thirdparty{0}", arrayCount + 1);
            // With arrays named thirdparty1 and thirdparty2 plus one unnamed array, the count is
            // 2. So thirdparty3 is tried first and returned.
            while (IsDuplicatedArrayName(model, candidateArrayName))
            {
                arrayCount++;
                candidateArrayName = string.Format("thirdparty{0}", arrayCount);
            }
            return candidateArrayName;
        }
    }
}

/*
 * Extension methods on OntapVersion that decide support from epic alone, plus major for epic 7:
 * new systems accept epic 8, epic 11, and epic 7 from major 2 up, while existing systems accept
 * any epic 7, 8 or 11.
 */
namespace GaldaLor.Synergy.CommonMath
{
    public static class OntapVersionSupportCoverageLimiter
    {
        public static bool IsSupportedForSpecifyingNewSystems(this OntapVersion version)
        {
            if (version.Epic == 8)
                return true;

            if (version.Epic == 7 && version.Major >= 2)
                return true;

			if (version.Epic == 11)
				return true;

            return false;
        }

        public static bool IsSupportedForAdjustingExistingSystems(this OntapVersion version)
        {
            if (version.Epic == 8)
                return true;

            if (version.Epic == 7)
                return true;

            return version.Epic == 11;
        }
    }
}

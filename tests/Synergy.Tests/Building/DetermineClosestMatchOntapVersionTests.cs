/*
 * Looks up a platform's binding for a release in the shipped catalogue through
 * GetClosestBindingOrDefault. A match returns the catalogue's own row object, not a copy, and a
 * model with no binding for that release and mode returns null.
 */
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using Xunit;

namespace GaldaLor.Synergy.Tests.Building
{
    public class DetermineClosestMatchOntapVersionTests
    {
        [Fact]
        public void ABindingOfTheRequestedVersionIsReturnedItself()
        {
            var exact = LazyDataManagerLoader.DataManager.PlatformModel["FAS3240 HA"].VersionedSelves["8.2 7-Mode"];

            Assert.Same(exact, DetermineClosestMatchOntapVersion.GetClosestBindingOrDefault("FAS3240 HA", "8.2 7-Mode", false));
            // "8.2.0 7-Mode" resolves to the same binding as "8.2 7-Mode", so the release string
            // does not have to match exactly.
            Assert.Same(exact, DetermineClosestMatchOntapVersion.GetClosestBindingOrDefault("FAS3240 HA", "8.2.0 7-Mode", false));
        }

        [Fact]
        public void NoBindingForTheModelAndModeGivesNull()
        {
            Assert.Null(DetermineClosestMatchOntapVersion.GetClosestBindingOrDefault("FAS3240 HA IOXM", "8.2 7-Mode", false));
        }
    }
}

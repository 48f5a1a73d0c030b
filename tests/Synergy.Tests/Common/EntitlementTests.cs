using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using Xunit;

namespace GaldaLor.Synergy.Tests.Common
{
    /// <summary>
    /// EntitlementHelper over a user's type and contact entitlements, as the start-up check
    /// (ValidateSynergyEntitlements) reads them. The refusal's message window is WPF and not shown here.
    /// </summary>
    public class EntitlementTests
    {
        private static EntitlementHelper For(User.UserType type, string contactEntitlement)
        {
            return new EntitlementHelper(new User { Type = type, ContactEntitlement = contactEntitlement });
        }

        [Fact]
        public void ExtendedEntitlementWithoutBaseIsRefused()
        {
            EntitlementHelper helper = For(User.UserType.Customer, "synergy_sdsadv");

            Assert.Equal(EntitlementState.NoBase, helper.GetEntitlementState("synergy_sdsadv"));
            Assert.Equal(EntitlementState.Missing, helper.GetEntitlementState("synergy_base"));
            Assert.False(helper.ValidateSynergyEntitlements(false));
        }

        [Fact]
        public void BaseFromUserTypeIsAcceptedUntilExpiredOrPoisoned()
        {
            Assert.True(For(User.UserType.Employee, null).ValidateSynergyEntitlements(false));
            Assert.Equal(EntitlementState.Valid, For(User.UserType.Employee, null).GetEntitlementState("synergy_sdsadv"));

            // A dated contact entry overrides the undated default with its earlier date.
            EntitlementHelper expired = For(User.UserType.Partner, "synergy_base:20000101");
            Assert.Equal(EntitlementState.Expired, expired.GetEntitlementState("synergy_base"));
            Assert.False(expired.ValidateSynergyEntitlements(false));

            EntitlementHelper poisoned = For(User.UserType.Employee, "synergy_none");
            Assert.True(poisoned.PoisonPill);
            Assert.False(poisoned.ValidateSynergyEntitlements(false));
        }
    }
}

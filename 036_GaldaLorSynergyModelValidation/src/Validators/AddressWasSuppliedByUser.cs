/*
 * Checks whether a part's Address differs from its default. A user-supplied address is accepted
 * outright. A default address is judged by part type: ports defer to initiators, and initiators
 * are checked against the mapping styles of LUNs reachable through their igroups. Each value on
 * the way is read through GetValueAndAddTargets.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Model.Things;
using LunMappingStyle = GaldaLor.Synergy.Model.Things.Lun.LunMappingStyle;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
	public class AddressWasSuppliedByUser : ValidatesSpecificProperty<IHaveAddress, string>
	{
		private string defaultAddress;

		/// <summary>
		/// Runs before ValidateProperty, so defaultAddress is set for the comparison there.
		/// </summary>
		protected override void FetchBeforeValidation() {
			this.defaultAddress = FetchOrDebug((IHaveAddress i) => i.DefaultAddress);
		}
		
		public override string PropertyName { get { return "Address"; } }

		protected override void ValidateProperty(string value)
		{
			if(value != defaultAddress)
			{
				Add.Information(ToString());
				return;
			}

			// IPort is tested first, so a part that is both a port and an Initiator takes the port
			// branch.
			if(CurrentPart is IPort)
			{
				ValidatePort((IPort)CurrentPart);
			}
			else if(CurrentPart is Initiator)
			{
				ValidateInitiator((Initiator)CurrentPart);
			}
			else
			{
				AddDebugMessageComplainingAboutType();
			}
		}

		private void ValidatePort(IPort port) {
			Add.Debug("deferring validation of default port address to attached initiators, if any");
		}

		private void ValidateInitiator(Initiator initiator) {
			AddTargetsToAddressProvider(initiator);

			var styles = GetLunMappingStylesForMappedLunsOnIGroupsContaining(initiator);
			// styles is a lazy query, so Count here and Contains below each walk the igroup chain
			// again.
			var count = styles.Count();
			// With no mapped LUNs the default address is accepted. Any igroup-mapped LUN needs a
			// user-supplied address, and other styles alone are accepted.
			if(count == 0) {
				Add.Debug("accepted default (made-up) address on unmapped initiator");
			}
			else if(styles.Contains(LunMappingStyle.IGROUP_MAPPED_LUN)) {
				Add.Warning("initiators with igroup-mapped LUNs require non-default, user-supplied addresses");
			}
			else {
				Add.Debug("accepted default (made-up) address on initiator with only SnapDrive mappings");
			}
		}

		private void AddTargetsToAddressProvider(Initiator initiator) {
			// Reads the initiator's address provider and, only when one is present, that
			// provider's address.
			var provider = GetValueAndAddTargets(initiator, i => i.AddressProvider);
			if(provider != null) {
				GetValueAndAddTargets(provider, p => p.Address);
			}
		}

		private IEnumerable<LunMappingStyle> GetLunMappingStylesForMappedLunsOnIGroupsContaining(Initiator initiator) {
			// Need to record the paths even if we don't care about the
			// intermediate values, because we don't know where to put
			// them after the final GetMappingStyle() call.
			var igroups = GetValueAndAddTargets(initiator, i => i.IGroups);
			// The chain goes from the initiator to its igroups, then to LUN mappings, then to
			// LUNs, then to distinct mapping styles, with each step going through
			// GetValueAndAddTargets.
			var mappings = igroups.SelectMany(GetLunMappings);
			var luns = mappings.Select(GetLun);
			var styles = luns.Select(GetMappingStyle).Distinct();
			return styles;
		}

		private IEnumerable<LunMapping> GetLunMappings(IGroup igroup) {
			return GetValueAndAddTargets(igroup, i => i.LunMappings);
		}

		private Lun GetLun(LunMapping mapping) {
			return GetValueAndAddTargets(mapping, m => m.Lun);
		}

		private LunMappingStyle GetMappingStyle(Lun lun) {
			return GetValueAndAddTargets(lun, l => l.MappingStyle);
		}

		private void AddDebugMessageComplainingAboutType() {
			string text = string.Format("cannot determine whether address should be supplied by user for {0}", CurrentPart.GetType().Name);
			Add.Debug(text);
		}

		protected override void DeclareSuccess() {
			Add.Debug("accepted default (made-up) address");
		}
	}
}

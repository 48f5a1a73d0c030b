/*
 * Checks a part's IP address string, softening or skipping complaints for interfaces on a VIF that
 * has VLANs derived from it. The VLAN flag is worked out first because both the empty branch and
 * the parsed branch depend on it. For LIF7 parts, the target name names the card behind the port.
 */
using System;
using System.Linq;
using System.Net;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class IPAddressIsValid : ValidatesSpecificProperty<IHaveIPAddress, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<IHaveIPAddress>.IPAddress; }
        }

        protected override void ValidateProperty(string addressString)
        {
	        IPAddress address = null;
	        bool isVIFWithVLAN = false;
	        var currentQuery = CurrentPart;
	        var vif = (currentQuery as LIF7)?.Port as VIF;

			if (vif != null)
			{
				var derivedports = GetValueAndAddTargets(vif, v => v.DerivedPorts);
				if (derivedports != null && derivedports.OfType<VLAN>().Any())
				{
					isVIFWithVLAN = true;
				}
			}

	        if (String.IsNullOrEmpty(addressString))
	        {
		        if (isVIFWithVLAN)
		        {
			        Add.Debug("IP address is not required for VIF with VLAN configured");
		        }
		        else if (CurrentPart.RequiresAddress && !(CurrentPart is LIF7))
		        {
			        Add.Error("IP address not specified");
		        }
		        else
		        {
			        Add.Warning("IP address not specified");
		        }
	        }
	        else if (!IPAddress.TryParse(addressString, out address))
	        {
		        Add.Error("IP address not valid");
	        }
	        else if ( isVIFWithVLAN)
	        {
		        Add.Debug("IP address is not required for VIF with VLAN configured");
	        }
        }

		public override string ToString()
	    {
		    return "IP address is valid";
	    }

        public override string MainTargetName
        {
	        get
	        {
		        if (CurrentPart is LIF7)
		        {
			        var port = (CurrentPart as LIF7).Port as PhysicalPortBase;
					var card = port?.Card;
			        var cardName = card != null ? card.Description : "card";
			        var name = $"ipconfig on {cardName}";
			        return name;
		        }
		        return base.MainTargetName;
	        }
        }
    }
}

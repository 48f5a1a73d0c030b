/*
 * Checks a part's netmask string against its IP address, with the same VLAN exemption used for
 * addresses. Each branch of the empty-netmask case ends the check, and so does an unparsable
 * netmask. The address comparison therefore only runs on a parsed netmask.
 */
using System;
using System.Linq;
using System.Net;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Validation.Validators 
{
	public class IPNetmaskIsValid : ValidatesSpecificProperty<IHaveIPAddressAndNetmask, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<IHaveIPAddressAndNetmask>.IPNetmask; }
        }

        protected override void ValidateProperty(string netmaskString)
        {
	        IPAddress netmask = null;
			
			var currentQuery = CurrentPart;
	        var addressString = GetValueAndAddTargets(i => i.IPAddress);

	        var isVIFWithVLAN = false;
	        var vif = (currentQuery as LIF7)?.Port as VIF;
			if (vif != null)
			{
					var derivedports = GetValueAndAddTargets(vif, v => v.DerivedPorts);
					if (derivedports != null && derivedports.OfType<VLAN>().Any())
					{
						isVIFWithVLAN = true;
					}
			}



			if (String.IsNullOrEmpty(netmaskString))
			{
				if (isVIFWithVLAN)
				{
					Add.Debug("netmask is not required for VIF with VLAN configured");
				}
				else if (String.IsNullOrEmpty(addressString) && !(currentQuery as IHaveIPAddress).RequiresAddress)
				{
					Add.Debug("netmask absent, but address also absent in permissible fashion");
				}
				else if (CurrentPart is LIF7)
				{
					Add.Warning("netmask not specified");
				}
				else
				{
					Add.Error("netmask not specified");
				}
				return;
			}

			if (!IPAddress.TryParse(netmaskString, out netmask))
			{
				Add.Error("netmask not valid");
				return;
			}
			
			IPAddress address = null;

	        if (string.IsNullOrEmpty(addressString))
	        {
				Add.Error("netmask is specified with unspecified ipaddress");
	        }
	        else
	        {
		        // A failed parse leaves address null, so the comparisons below are skipped and no
		        // message about the address is added here.
		        IPAddress.TryParse(addressString, out address);
	        }

	        if (address != null)
			{
				if (netmask.GetAddressBytes().Length != address.GetAddressBytes().Length)
				{
					Add.Error("netmask is not same length as address");
				}
				// A false result here is only a warning, unlike the length mismatch above.
				if (!ValidateNetMask.IsValidateNetmask(netmask))
				{
					Add.Warning("netmask has holes in bitmask");
				}
			}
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

	    public override string ToString()
	    {
		    return "IP netmask is valid";
	    }
    }
}

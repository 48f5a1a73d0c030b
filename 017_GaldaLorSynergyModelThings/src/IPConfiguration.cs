/*
 * Holds an immutable address, netmask and gateway as strings, turning null inputs into empty
 * strings. Changes go through the With methods, which each return a new instance with one field
 * replaced, and equality and hashing both compare the ToString text.
 */
using System;

namespace GaldaLor.Synergy.Model.Things {
   
    [Obsolete("Use IHaveIPAddressAndNetmask interface for IPAddress, Netmask and IHaveDefaultGateway interface for Gateway.")]
    [Serializable]
    public class IPConfiguration
    {
        readonly string address;
        readonly string netmask;
        readonly string gateway;

        public string Address { get { return address; } }
        public string Netmask { get { return netmask; } }
        public string Gateway { get { return gateway; } }

        public IPConfiguration() : this(String.Empty, String.Empty, String.Empty) { }

        public IPConfiguration(string address, string netmask, string gateway) {
            this.address = address ?? String.Empty;
            this.netmask = netmask ?? String.Empty;
            this.gateway = gateway ?? String.Empty;
        }

        public IPConfiguration WithAddress(string newAddress) {
            return new IPConfiguration(newAddress, netmask, gateway);
        }

        public IPConfiguration WithNetmask(string newNetmask) {
            return new IPConfiguration(address, newNetmask, gateway);
        }

        public IPConfiguration WithGateway(string newGateway) {
            return new IPConfiguration(address, netmask, newGateway);
        }

        public override bool Equals(object obj) {
            IPConfiguration castedObj = obj as IPConfiguration;
            return castedObj != null && castedObj.ToString().Equals(ToString());
        }

        public override int GetHashCode() {
            // Hashing the same text that Equals compares keeps equal instances in the same hash
            // bucket.
            return ToString().GetHashCode();
        }

        public override string ToString() {
            return String.Format("{0} netmask {1} gateway {2}", address, netmask, gateway);
        }
    }
}

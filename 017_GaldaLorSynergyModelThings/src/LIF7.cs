/*
 * Holds the settings of one logical interface within a scenario: its network port, the partner
 * controller name, address, netmask, MTU and a legacy IP configuration. Each public property goes
 * through a private get/set method pair. Setting Port stores the port and points the port's
 * Configuration back at this interface, so each side can reach the other. Delete undoes that link
 * by clearing the port's Configuration, and it runs the base deletion only when a model is still
 * attached.
 */
namespace GaldaLor.Synergy.Model.Things
{
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Core.Aspects;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a LIF port.
    /// </summary>
    [Serializable]
    public class LIF7 : BelongsToScenario, IHaveIPAddressAndNetmask, IHaveIPAddress
    {
        /// <summary>
        /// Backing store for Port; SetPort assigns it and Delete clears it, and while it is set the
        /// port's Configuration refers back to this object.
        /// </summary>
        INetworkPort port;
        string partner;
        IPConfiguration ipConfiguration;
        string ipAddress;
        string ipNetmask;
        int mtuSize;

        /// <summary>
        /// Gets or sets the port - The network port this LIF is applied to
        /// </summary>
        public INetworkPort Port
        {
            get
            {
                return GetPort();
            }
            set
            {
                SetPort(value);
            }
        }

        /// <summary>
        /// Gets the parent ports that this LIF resides on.
        /// </summary>
        public System.Collections.Generic.ICollection<IPort> GetParentPorts
        {
            get
            {
                // A new single-item list is built on every read; when no port is assigned, it
                // holds one null entry rather than being empty.
                return new List<IPort> { Port };
            }
        }

        /// <summary>
        /// Gets or sets Partner - What storage controller this LIF is configured for
        /// </summary>
        public string Partner
        {
            get
            {
                return GetPartner();
            }
            set
            {
                SetPartner(value);
            }
        }

        /// <summary>
        /// Gets or sets IPConfiguration - Deprecated, use IPAddress and IPNetmask
        /// </summary>
        [Obsolete("Use IPAddress and IPNetmask")]
        public IPConfiguration IPConfiguration
        {
            get
            {
                return GetIPConfiguration();
            }
            set
            {
                SetIPConfiguration(value);
            }
        }

        /// <summary>
        /// Gets or sets the IPAddress - Address for this LIF
        /// </summary>
        public string IPAddress
        {
            get
            {
                return GetIPAddress();
            }
            set
            {
                SetIPAddress(value);
            }
        }

        /// <summary>
        /// Gets or sets the IPNetmask - Netmask for this LIF
        /// </summary>
        public string IPNetmask
        {
            get
            {
                return GetIPNetmask();
            }
            set
            {
                SetIPNetmask(value);
            }
        }

        /// <summary>
        /// Gets a value indicating whether RequiresAddress - True if this type of LIF requires an address
        /// </summary>
        public bool RequiresAddress
        {
            get
            {
                // False when no port is assigned. HasFlag is true whenever the
                // Management bit is set, even if other flags are combined with it.
                return this.Port != null && this.Port.Type.HasFlag(PortType.Ethernet);
            }
        }

        /// <summary>
        /// Gets or sets MTUSize - MTU Size that is applied to this LIF
        /// </summary>
        public int MTUSize
        {
            get
            {
                return GetMTUSize();
            }
            set
            {
                SetMTUSize(value);
            }
        }

        /// <summary>
        /// Deletes the LIFs instance.
        /// </summary>
        public override void Delete()
        {
            if (this.port != null)
            {
                // The port is saved locally and the field is cleared before the port's
                // Configuration is reset, so this interface no longer refers to the port when the
                // port is released.
                var priorPort = this.port;
                this.port = null;

                // Clear the configuration on this item, since it is associated with this LIF.
                priorPort.Configuration = null;
            }

            // The base deletion runs only while a model is attached; a detached interface just
            // releases its port.
            if (this.Model != null)
            {
                base.Delete();
            }
        }

        void SetPort(INetworkPort value)
        {
            // Assigning the port that is already stored does nothing, so repeated assignments
            // leave the port untouched.
            if (this.port != value)
            {
                var priorPort = this.port;
                this.port = value;

                // A port that is replaced by another port no longer refers back to this interface.
                if (priorPort != null && value != null && priorPort.Configuration == this)
                {
                    priorPort.Configuration = null;
                }

                // The back-reference is written only when it differs, so a port that already
                // points here is not reassigned. Assigning null clears this side only and does not
                // touch the port's Configuration.
                if (this.port != null && this.port.Configuration != this)
                {
                    this.port.Configuration = this;
                }
            }
        }

        INetworkPort GetPort()
        {
            return this.port;
        }

        void SetPartner(string value)
        {
            this.partner = value;
        }

        string GetPartner()
        {
            return this.partner;
        }

        IPConfiguration GetIPConfiguration()
        {
            return this.ipConfiguration;
        }

        void SetIPConfiguration(IPConfiguration value)
        {
            this.ipConfiguration = value;
        }

        void SetIPAddress(string value)
        {
            this.ipAddress = value;
        }

        string GetIPAddress()
        {
            return this.ipAddress;
        }

        string GetIPNetmask()
        {
            return this.ipNetmask;
        }

        void SetIPNetmask(string value)
        {
            this.ipNetmask = value;
        }

        int GetMTUSize()
        {
            return this.mtuSize;
        }

        void SetMTUSize(int value)
        {
            this.mtuSize = value;
        }
    }
}

/*
 * Models a network interface within a scenario that holds address, netmask, MTU and partner values
 * and keeps a two-way link with one network port. The Port setter and Delete keep the port's
 * Configuration pointing at this interface while linked and clear it when the link ends.
 * RequiresAddress is worked out from the linked port's type.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things {
    [Serializable]
    [AutoNotifyPropertyChangedAttribute]
    public class LIF7 : BelongsToScenario, IHaveIPAddressAndNetmask, IHaveIPAddress {

        #region Public Properties
        INetworkPort port;
        public INetworkPort Port {
            get {
                return (port);
            }
            set {
                if (port != value) {
                    // Setting Port to null leaves the old port's Configuration as it was; only
                    // replacing it with another port clears it.
                    var priorPort = port;
                    // The field is updated before either port is touched, so if setting
                    // Configuration calls back into this setter with the same port, the equality
                    // check returns at once.
                    port = value;
                    // A port that is replaced by another port no longer refers back to this interface.
                    if (priorPort != null && value != null && priorPort.Configuration == this) {
                        priorPort.Configuration = null;
                    }
                    if (port != null && port.Configuration != this) {
                        port.Configuration = this;
                    }
                }
            }
        }

        public ICollection<IPort> GetParentPorts {
            get {

                // Builds a new one-element list on each call, and that element is null when no
                // port is set.
                return new List<IPort>() { this.Port };

            }
        }

        /// <summary>
        /// Partner interface for this interface
        /// </summary>
        string partner;
        public string Partner {
            get {
                return (partner);
            }
            set {
                partner = value;
            }
        }

        IPConfiguration ipconfiguration;
        [Obsolete("Use IPAddress and IPNetmask")]
        public IPConfiguration IPConfiguration {
            get {
                return (ipconfiguration);
            }
            set {
                ipconfiguration = value;
            }
        }

        string ipAddress;
        public string IPAddress {
            get {
                return (ipAddress);
            }
            set {
                ipAddress = value;
            }
        }
        string ipNetmask;
        public string IPNetmask {
            get {
                return (ipNetmask);
            }
            set {
                ipNetmask = value;
            }
        }

        public bool RequiresAddress {
            get {
                // False if Port is null. Ethernet may be one of several flags, so HasFlag is true
                // for any port type that includes it.
                return (Port != null && Port.Type.HasFlag(PortType.Ethernet));
            }
        }

        int mtuSize;
        public int MTUSize {
            get {
                return (mtuSize);
            }
            set {
                mtuSize = value;
            }
        }
        #endregion


        #region Model Links
        public override void Delete() {
            if (port != null) {
                var savePort = port;
                // The field is cleared before the port's Configuration, so anything that reacts to
                // that change already sees this interface unlinked.
                port = null;
                savePort.Configuration = null;
            }

            // The base deletion runs only while the interface is attached to a model.
            if (Model != null) {
                base.Delete();
            }
        }
        #endregion

        public LIF7()
            : base() {

        }


    }
}

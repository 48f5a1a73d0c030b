namespace GaldaLor.Synergy.Asup.Wrangler
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using GaldaLor.Synergy.Asup.Fetch;

    /// <summary>
    /// This represents a control that queries for one or two storage systems.
    /// If there are two storage systems, the secondary field is disabled until the first one has
    /// been configured successfully.
    /// Both systems must be in either HTTP or HTTPS mode.
    /// When the first system is configured, its default username and password appear in the second system.
    /// That means the second system must have the same username and password.
    /// </summary>
    public partial class AsupSelectSystemControl : UserControl
    {
        /// <summary>
        /// A control in this form got a successful connection to ONTAP.
        /// </summary>
        public event EventHandler<EventArgs> StorageSystemConfigured;

        /// <summary>
        /// The control is busy or not busy in testing if the prerequisites for running SIM is there or not.
        /// </summary>
        public event Action<bool> IsBusyInSystemTesting;

        /// <summary>
        /// Make a control with one or two storage system components with enabled fields and buttons.
        /// Nothing is set default.
        /// All the fields are disabled until a protocol is selected.
        /// The components have defaults that can be inherited.
        /// After a protocol has been set, the second storage system gets defaults from the first.
        /// </summary>
        public AsupSelectSystemControl()
        {
            // Both children report into the same two handlers, so the host sees one combined
            // configured state and one busy signal, whichever controller raised them.
            this.InitializeComponent();
            this.asupSystemControl1.SystemsConfigured += this.CheckStorageSystemsConfiguration;
            this.asupSystemControl2.SystemsConfigured += this.CheckStorageSystemsConfiguration;
            this.asupSystemControl1.IsBusyInSystemTesting += this.SetBusyInSystemTesting;
            this.asupSystemControl2.IsBusyInSystemTesting += this.SetBusyInSystemTesting;
        }

        /// <summary>
        /// Gets a value indicating whether storage systems were configured successfully by the user.
        /// </summary>
        public bool ConfiguredSuccessfully { get; private set; }

        /// <summary>
        /// Gets control data for querying storage systems.
        /// </summary>
        /// <returns>Returns a list of one or more storage systems.</returns>
        public List<StorageSystemAccessDetails> StorageSystems
        {
            // Built fresh on every read from the children's current state. Clustered systems run a
            // remote "cluster show" each time, so a read can be slow or throw.
            get
            {
                // Order is controller 1's entries, then controller 2's. The list is empty when
                // neither controller has passed a test.
                var storageSystems = new List<StorageSystemAccessDetails>();
                if (this.asupSystemControl1.StorageSystemConfiguredSuccessfully)
                {
                    this.AddStorageSystemDetail(storageSystems, this.asupSystemControl1);
                }

                if (this.asupSystemControl2.StorageSystemConfiguredSuccessfully)
                {
                    this.AddStorageSystemDetail(storageSystems, this.asupSystemControl2);
                }

                return storageSystems;
            }
        }

        private void AddStorageSystemDetail(List<StorageSystemAccessDetails> storageSystems, AsupSystemControl systemControl)
        {
            // A clustered system contributes one entry per node that shares its host name and
            // credentials. A standalone system contributes exactly one entry.
            if (systemControl.StorageSystems.ClusterMode)
            {
                List<StorageSystemAccessDetails> clusterNodes = systemControl.GetClusterNodes();
                foreach (StorageSystemAccessDetails clusterNode in clusterNodes)
                {
                    storageSystems.Add(clusterNode);
                }
            }
            else
            {
                storageSystems.Add(systemControl.StorageSystems);
            }
        }

        /// <summary>
        /// Checks the system configures successfully.
        /// </summary>
        /// <param name="sender">The object that raised the event.</param>
        /// <param name="e">The event arguments.</param>
        private void CheckStorageSystemsConfiguration(object sender, EventArgs e)
        {
            // Ready as soon as either controller has passed. A failed or edited second controller
            // does not clear the flag while the first one still holds.
            this.ConfiguredSuccessfully = this.asupSystemControl1.StorageSystemConfiguredSuccessfully ||
                                          this.asupSystemControl2.StorageSystemConfiguredSuccessfully;
            this.OnStorageSystemConfigured();
        }

        private void SetBusyInSystemTesting(bool enable)
        {
            var handler = this.IsBusyInSystemTesting;
            if (handler != null)
            {
                handler(enable);
            }
        }

        /// <summary>
        /// Raises the App configured event.
        /// </summary>
        public void OnStorageSystemConfigured()
        {
            var handler = this.StorageSystemConfigured;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// The value in the dropdown box has changed.
        /// Set the value in the component controls.
        /// </summary>
        /// <param name="sender">The object that fired the event.</param>
        /// <param name="e">The arguments of the event.</param>
        private void TransportComboBox_TextChanged(object sender, EventArgs e)
        {
            // Clears only this control's transport error. Each child keeps its own error provider.
            this.ErrorProvider.Clear();

            string transport = TransportComboBox.Text;
            // An empty selection still flows into both children below. That disables and clears
            // their fields, so they cannot remain configured under no protocol.
            if (string.IsNullOrEmpty(transport))
            {
                this.ErrorProvider.SetError(this.TransportComboBox, "Transport selection is required.");
                this.ConfiguredSuccessfully = false;
                this.OnStorageSystemConfigured();
            }

            // Every text change resets both children, even to the same protocol. Their fields are
            // cleared and refilled with defaults, which marks any earlier passed test as stale.
            this.asupSystemControl1.Transport = transport;
            this.asupSystemControl2.Transport = transport;
        }
    }
}

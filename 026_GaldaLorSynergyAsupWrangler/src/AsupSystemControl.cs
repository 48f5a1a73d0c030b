namespace GaldaLor.Synergy.Asup.Wrangler
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using GaldaLor.Synergy.Asup.Fetch;

    /// <summary>
    /// This represents a control that queries for one storage system.
    /// Both systems must be in either HTTP or HTTPS mode
    /// When the first system is configured, its default username and password appear in the second system.
    /// That means the second system must have the same username and password.
    /// </summary>
    public partial class AsupSystemControl : UserControl
    {
        /// <summary>
        /// The control should always have this default username.
        /// </summary>
        private const string UserName = "asupsim";

        /// <summary>
        /// The control should always have this default password.
        /// </summary>
        private const string Password = "<password>";

        /// <summary>
        /// Held only as given, with no check that it is HTTP or HTTPS. It is copied into every
        /// access detail built by this control.
        /// </summary>
        private string transport;

        /// <summary>
        /// A control in this form got a successful connection to ONTAP.
        /// </summary>
        public event EventHandler<EventArgs> SystemsConfigured;

        /// <summary>
        /// The control is busy or not busy in testing if the prerequisites for running SIM is there or not.
        /// </summary>
        public event Action<bool> IsBusyInSystemTesting;

        /// <summary>
        /// Gets a value indicating whether storage systems were configured successfully by the user.
        /// </summary>
        public bool StorageSystemConfiguredSuccessfully { get; private set; }

        /// <summary>
        /// Gets a value indicating whether user configured in clustered mode.
        /// </summary>
        public bool ClusterMode { get; private set; }

        /// <summary>
        /// Gets or sets the protocol, either HTTP or HTTPS.
        /// </summary>
        public string Transport
        {
            get
            {
                return this.transport;
            }

            set
            {
                this.transport = value;
                // Disabling clears every text box. The defaults are written afterwards so they
                // survive a protocol change. They are also written into the disabled boxes when
                // the protocol is empty.
                this.EnableAllControls(!string.IsNullOrEmpty(value));
                // Writing these boxes fires their TextChanged handlers, so any protocol change
                // resets this control to not configured.
                this.SetDefaultUserNameAndPassword();
            }
        }

        /// <summary>
        /// Make a control with one storage system component with enabled fields and buttons.
        /// Nothing is set default.
        /// All the fields are disabled until a protocol is selected.
        /// The components have defaults that can be inherited.
        /// After a protocol has been set, the second storage system gets defaults from the first.
        /// </summary>
        public AsupSystemControl()
        {
            this.InitializeComponent();
            // Any edit to host, user or password invalidates a previous successful test. The host
            // must test again before this system is counted.
            this.UsernameTextBox1.TextChanged += this.SetStorageSystemIsNotConfigured;
            this.PasswordTextBox1.TextChanged += this.SetStorageSystemIsNotConfigured;
            this.HostnameTextBox1.TextChanged += this.SetStorageSystemIsNotConfigured;
        }

        private void SetStorageSystemIsNotConfigured(object sender, EventArgs e)
        {
            this.StorageSystemConfiguredSuccessfully = false;
            this.OnSystemConfigured();
        }

        /// <summary>
        /// Take some additional actions after this control is loaded.
        /// After the control is loaded, disable its fields and buttons.
        /// </summary>
        /// <param name="e">The event arguments.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Runs after the designer layout, so the fields start disabled and empty until a
            // protocol is set. It also wipes any text assigned to the boxes before load.
            this.EnableAllControls(false);
        }

        /// <summary>
        /// Gets control data for querying storage systems.
        /// </summary>
        public StorageSystemAccessDetails StorageSystems
        {
            get
            {
                // ClusterMode is the value from the last successful test. It is not re-checked
                // when the text changes afterwards.
                var storageSystem = new StorageSystemAccessDetails
                {
                    HostName = this.HostnameTextBox1.Text,
                    UserName = this.UsernameTextBox1.Text,
                    Password = this.PasswordTextBox1.Text,
                    Transport = this.Transport,
                    ClusterMode = this.ClusterMode,
                };
                return storageSystem;
            }
        }

        /// <summary>
        /// Enables or disables all the controls in this control.
        /// </summary>
        /// <param name="enable">True to enable, false to disable.</param>
        public void EnableAllControls(bool enable)
        {
            foreach (Control control in this.Controls)
            {
                // Labels are left enabled and keep their text. Only text boxes are cleared, and
                // only when disabling.
                if (control is TextBox)
                {
                    control.Enabled = enable;
                    if (!enable)
                    {
                        control.Text = string.Empty;
                    }
                }
                else if (control is Button)
                {
                    control.Enabled = enable;
                }
            }
        }

        /// <summary>
        /// Tests the connection to the device.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void TestButton1_Click(object sender, EventArgs e)
        {
            // Listeners receive false before the test starts and true once it ends, whether it
            // passed or failed. The command runs on the UI thread, so the form cannot repaint in
            // between.
            var handler = this.IsBusyInSystemTesting;
            if (handler != null)
            {
                handler(false);
            }

            // A failed test never sets the flag to false or raises the event. Only edits and
            // protocol changes clear an earlier success.
            if (this.CheckStorageSystemsConfiguration())
            {
                this.StorageSystemConfiguredSuccessfully = true;
                this.OnSystemConfigured();
            }

            handler = this.IsBusyInSystemTesting;
            if (handler != null)
            {
                handler(true);
            }
        }

        /// <summary>
        /// Checks the systems are configured correctly.
        /// </summary>
        /// <returns>
        /// Returns true if the storage systems are configured correctly.
        /// </returns>
        private bool CheckStorageSystemsConfiguration()
        {
            // Clears errors from the previous test so stale marks do not remain on fields that now
            // pass.
            this.ErrorProvider.Clear();
            bool usingOne = this.RunTestAndDisplayErrors(
                this.HostnameTextBox1,
                this.UsernameTextBox1,
                this.PasswordTextBox1,
                this.TestButton1);
            return usingOne;
        }

        /// <summary>
        /// Raises the App configured event.
        /// </summary>
        public void OnSystemConfigured()
        {
            var handler = this.SystemsConfigured;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Runs a test of the system and displays errors, whether from configuration or connecting to the system.
        /// </summary>
        /// <param name="hostnameControl">The path to the ONTAP instance.</param>
        /// <param name="usernameControl">The name of the account that connects to ONTAP.</param>
        /// <param name="passwordControl">The password for the account.</param>
        /// <param name="testControl">The test button.</param>
        /// <returns>True or false, depending on if the connection was successful.</returns>
        private bool RunTestAndDisplayErrors(TextBox hostnameControl, TextBox usernameControl, TextBox passwordControl, Button testControl)
        {
            StorageSystemAccessDetails host1;
            RunsCommandsAgainstStorageSystems commandRunner = this.GetCommandRunner(out host1);
            try
            {
                // we may end up here with stale error text.
                this.ErrorProvider.Clear();

                // This call blocks until the storage system answers or the runner gives up.
                string content = commandRunner.RunCommand(host1, "sysconfig -a");
                // A system that rejects this command is treated as clustered. Any other output,
                // including an empty one, means standalone.
                this.ClusterMode = content.Contains("Error: \"sysconfig\" is not a recognized command");

                return true;
            }
            catch (CommandRunnerException commandRunnerException)
            {
                // Each failure is shown on the field most likely at fault. Authentication errors
                // mark both username and password. An unlisted status lands on the Test button.
                switch (commandRunnerException.Status)
                {
                    case CommandRunnerExceptionStatus.ConnectionProblem:
                        this.ErrorProvider.SetError(hostnameControl, commandRunnerException.Message);
                        break;

                    case CommandRunnerExceptionStatus.AuthenticationProblem:
                        this.ErrorProvider.SetError(usernameControl, commandRunnerException.Message);
                        this.ErrorProvider.SetError(passwordControl, commandRunnerException.Message);
                        break;

                    case CommandRunnerExceptionStatus.ClusterProblem:
                        this.ErrorProvider.SetError(hostnameControl, commandRunnerException.Message);
                        break;

                    case CommandRunnerExceptionStatus.TimeoutProblem:
                        this.ErrorProvider.SetError(hostnameControl, commandRunnerException.Message);
                        break;
                    case CommandRunnerExceptionStatus.UnknownProtocol:
                        this.ErrorProvider.SetError(hostnameControl, commandRunnerException.Message);
                        break;
                    case CommandRunnerExceptionStatus.UnknownHost:
                        this.ErrorProvider.SetError(hostnameControl, commandRunnerException.Message);
                        break;
                    case CommandRunnerExceptionStatus.NotAuthorized:
                        this.ErrorProvider.SetError(usernameControl, commandRunnerException.Message);
                        break;

                    default:
                        this.ErrorProvider.SetError(testControl, commandRunnerException.Message);
                        break;
                }

                return false;
            }
            catch (Exception e)
            {
                this.ErrorProvider.SetError(testControl, e.Message);
                return false;
            }
        }

        private RunsCommandsAgainstStorageSystems GetCommandRunner(out StorageSystemAccessDetails host1)
        {
            var commandRunner = new RunsCommandsAgainstStorageSystems();
            // ClusterMode is left unset here because the test above is what determines it.
            host1 = new StorageSystemAccessDetails
            {
                HostName = this.HostnameTextBox1.Text,
                UserName = this.UsernameTextBox1.Text,
                Password = this.PasswordTextBox1.Text,
                Transport = this.Transport,
            };
            return commandRunner;
        }

        /// <summary>
        /// This sets the defaults for this control.
        /// This is to expedite testing.
        /// </summary>
        private void SetDefaultUserNameAndPassword()
        {
            // Applied on every protocol change, so both controllers start with the same
            // credentials and any typed credentials are overwritten.
            this.UsernameTextBox1.Text = UserName;
            this.PasswordTextBox1.Text = Password;
        }

        /// <summary>
        /// This returns the the nodes in a cluster.
        /// </summary>
        /// <returns>A list of the nodes in a cluster.</returns>
        public List<StorageSystemAccessDetails> GetClusterNodes()
        {
            StorageSystemAccessDetails host1;
            RunsCommandsAgainstStorageSystems commandRunner = this.GetCommandRunner(out host1);
            // Not guarded. A connection or command failure propagates to the caller, which here is
            // the StorageSystems getter of the selecting control.
            string content = commandRunner.RunCommand(host1, "cluster show");
            List<StorageSystemAccessDetails> details = this.ExtractNodeDetails(content);
            return details;
        }

        private List<StorageSystemAccessDetails> ExtractNodeDetails(string content)
        {
            var details = new List<StorageSystemAccessDetails>();
            // Matches a node row: a name followed by two true/false columns. Header and separator
            // lines fail to match and are skipped. For example, "node-a   true   true" yields
            // NodeName "node-a".
            var pattern = new Regex(@"
                ^\s*
                (?<host_name>\S+)\s+
                (true|false)\s+
                (true|false)
                ", RegexOptions.IgnorePatternWhitespace);
            using (var reader = new StringReader(content))
            {
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }

                    // Trimming is needed so indented rows still match the anchored pattern.
                    line = line.Trim();
                    Match match = pattern.Match(line);
                    if (match.Success)
                    {
                        // Every node uses the cluster's host name and credentials from the text
                        // boxes. Only NodeName tells the entries apart. Output with no matching
                        // rows gives an empty list.
                        details.Add(new StorageSystemAccessDetails
                        {
                            HostName = this.HostnameTextBox1.Text,
                            UserName = this.UsernameTextBox1.Text,
                            Password = this.PasswordTextBox1.Text,
                            Transport = this.Transport,
                            ClusterMode = this.ClusterMode,
                            NodeName = match.Groups["host_name"].ToString()
                        });
                    }
                }
            }

            return details;
        }
    }
}

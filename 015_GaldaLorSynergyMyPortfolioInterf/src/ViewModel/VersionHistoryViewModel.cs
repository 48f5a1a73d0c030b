/*
 * Holds the address of a version history page on the configured web server, along with a close
 * command for a dialog to bind to. The address is built from FrameworkUtil's SynergyWebIp and
 * published as URI during construction, using the change notification the aspect supplies. Closing
 * goes through CloseMessageDialogBox, which runs whatever command the owner has placed in
 * CloseDialogBox.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using System;
    using System.Windows.Forms;
    using Core.Aspects;
    using Core.Interfaces;
    using Core.ViewModelSupport;
    using GaldaLor.Synergy.BootStrap;

    /// <summary>
    /// Defines the <see cref="VersionHistoryViewModel" />
    /// </summary>
    [AutoNotifyPropertyChanged]
    public partial class VersionHistoryViewModel
    {
        /// <summary>
        /// Defines the uri
        /// </summary>
        private Uri uri;

        /// <summary>
        /// Defines the productionLocation
        /// </summary>
        private string productionLocation = $"http://{FrameworkUtil.Instance.SynergyWebIp}/SynergyVersion.html";

        /// <summary>
        /// Defines the developmentLocation
        /// </summary>
        private readonly string developmentLocation = $"http://{FrameworkUtil.Instance.SynergyWebIp}/SynergyVersion.html";

        /// <summary>
        /// Defines the closeDialogBox
        /// </summary>
        private ComposableCommand closeDialogBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="VersionHistoryViewModel"/> class.
        /// </summary>
        public VersionHistoryViewModel()
        {
            // Runs after the field initialisers, so productionLocation is already filled in when
            // the Uri is built.
            this.DisplayPage();
            this.CloseButtonCommand = new ComposableCommand(this.CloseButtonPressed);
        }

        /// <summary>
        /// Gets or sets the URI
        /// </summary>
        public Uri URI
        {
            get { return this.uri; }
            set { this.uri = value; }
        }

        /// <summary>
        /// Gets or sets the CloseDialogBox
        /// </summary>
        public ComposableCommand CloseDialogBox
        {
            get { return this.closeDialogBox; }
            set { this.closeDialogBox = value; }
        }

        /// <summary>
        /// Gets or sets the CloseButtonCommand
        /// </summary>
        public ComposableCommand CloseButtonCommand { get; private set; }

        /// <summary>
        /// The DisplayPage
        /// </summary>
        private void DisplayPage()
        {
            // new Uri throws UriFormatException if the server address makes the string invalid,
            // and that would fail the constructor.
            this.uri = new Uri(this.productionLocation);
            // The field is written directly rather than through the URI setter, so the change is
            // announced here by name.
            this.NotifyPropertyChanged("URI");
        }

        /// <summary>
        /// Calls through the interface that the AutoNotifyPropertyChanged aspect adds, because the
        /// class itself declares no such method.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// The CloseButtonPressed
        /// </summary>
        private void CloseButtonPressed()
        {
            this.CloseMessageDialogBox();
        }

        /// <summary>
        /// The CloseMessageDialogBox
        /// </summary>
        private void CloseMessageDialogBox()
        {
            // With no command assigned, closing does nothing rather than throwing.
            if (this.CloseDialogBox != null)
            {
                // Passes null as the parameter, so the assigned command must work without one.
                this.CloseDialogBox.Execute(null);
            }
        }
    }
}

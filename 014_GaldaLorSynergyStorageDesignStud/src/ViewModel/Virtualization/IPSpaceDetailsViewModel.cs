/*
 * Editor model for one IP space that exposes the network ports of the IP space's controller as
 * checkable editors. Reading Controllers has a side effect: it rebuilds NetworkInterfaces before
 * returning a single-item array that holds that controller. NetworkInterfaces therefore stays null
 * until Controllers has been read at least once. Each rebuild creates new editors, so earlier
 * editor instances and their check states are discarded.
 */
using System.Linq;
using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Security.Principal;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Clone;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using PostSharp.Extensibility;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    #region Class IPSpaceDetailsViewModel
    public class IPSpaceDetailsViewModel : EditorViewModelBase
    {

        #region Fields

        private IPSpace ipspace;
        private ObservableCollection<NetworkInterfaceEditorViewModel> _ports;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Create An instance of IP space details view model
        /// </summary>
        /// <param name="ipspace">It is the IP space to edit</param>
        public IPSpaceDetailsViewModel(IPSpace ipspace)
        {
            this.ObjectTitle = "IP Space Details";
            this.EditingObject = this.IPSpace = ipspace;
        }
        #endregion

        #region Properties

        public IEnumerable<Controller> Controllers
        {
            get
            {
                SetPortsAssignment();
                // The array holds only the IP space's own controller, so at most one controller
                // can be chosen.
                return new Controller[] { IPSpace.Controller };
            }
        }

        /// <summary>
        /// Gets the IP space
        /// </summary>
        /// <value>Returns the IP space</value>
        public IPSpace IPSpace
        {
            get
            {
                return this.ipspace;
            }
            private set
            {
                this.ipspace = value;
            }

        }
        #endregion

        #region Methods

        /// <summary>
        /// Create user interface for IP space details
        /// </summary>
        /// <returns>Returns new instance of IP space details view</returns>
        public override UserControl CreateView()
        {
            return new IPSpaceDetailsView();
        }

        public ObservableCollection<NetworkInterfaceEditorViewModel> NetworkInterfaces
        {
            get
            {
                return _ports;
            }
            private set
            {
                _ports = value;
            }
        }

        private void SetPortsAssignment()
        {
            // A new collection replaces the old one instead of clearing it, so any view bound to
            // the previous instance keeps holding the old editors.
            this.NetworkInterfaces = new ObservableCollection<NetworkInterfaceEditorViewModel>();
            // OfType keeps only the ports that implement INetworkPort and skips every other kind.
            // ToList provides the ForEach method.
            IPSpace.Controller.Ports
                .OfType<INetworkPort>()
                .ToList<INetworkPort>()
                .ForEach(network =>
                    {
                        // A port starts checked when its IPSpace is this very instance. The casts
                        // to object force a reference comparison, so any overloaded == on the type
                        // is ignored.
                        NetworkInterfaceEditorViewModel networkEditor = new NetworkInterfaceEditorViewModel(network, IPSpace)
                        {
                            IsChecked = ((object)network.IPSpace == (object)IPSpace),                            
                        };
                        NetworkInterfaces.Add(networkEditor);
                    });



        }

        
        #endregion

    }
    #endregion
}

/*
 * Holds one port's mapping state for the disk-shelf view. The physical port is fixed at
 * construction, and the stack, target, module and port description it is mapped to are filled in
 * afterwards.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class PortStackMappingDetails
    {
        public PhysicalBlockPort MappedPort { get; private set; }
        public string MappedStackDescription { get; private set; }
        private string _mappedTo;
        public string MappedTo
        { 
            get { return _mappedTo; }
            set { _mappedTo = value; }
        }
        private Stack _mappedToStack;
        public Stack MappedToStack
        {
            get { return _mappedToStack; }
            set
            {
                _mappedToStack = value;
                // Setting the stack is the only way MappedStackDescription changes, so the
                // description is always refreshed together with the stack; a null stack is passed
                // to the describer as is.
                MappedStackDescription = DescribesStacksAndShelvesAndDrives.GetDescription(value);
            }
        }
        private string _module;
        public string Module
        {
            get { return _module; }
            set { _module = value; }
        }
        private string _portDescription;
        public string PortDescription
        {
            get { return _portDescription; }
            set { _portDescription = value; }
        }
        public PortStackMappingDetails(PhysicalBlockPort port)
        {
            MappedPort = port;
        }

        public string MappedPortName
        {
            // Example: a port named 0a on a switch named sw1 displays as "sw1 : 0a", while a port
            // on any other controller shows only its own name.
            get { return IsPortOnSwitch() ? string.Format("{0} : {1}", MappedPort.Controller.Name, MappedPort.Name) : MappedPort.Name; }
        }

        private bool IsPortOnSwitch()
        {
            return MappedPort != null && MappedPort.Controller is Switch;
        }
    }
}

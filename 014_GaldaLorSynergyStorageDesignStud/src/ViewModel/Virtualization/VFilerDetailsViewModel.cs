/*
 * View model for the vFiler details panel; it holds the VirtualFiler passed to the constructor and
 * edits it directly. SelectedItem exposes the vFiler's IPSpace to a selector and maps the
 * zero-representative entry to null. Reading it also refreshes the display name in IPSpace. Two
 * commands, set up in the constructor, switch all six protocol permissions on or off together.
 */
using Core = GaldaLor.Synergy.Core;
using SynModels = GaldaLor.Synergy.Model.Things;
using SynInterface = GaldaLor.Synergy.Model.Things.Interfaces;
using SynUIUtils = GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VFilerDetailsViewModel : VirtualizationViewModelBase
    {
        ComposableCommand selectAllCommand;
        ComposableCommand selectNoneCommand;
        SynModels.VirtualFiler virtualFiler;
        string ipspaceName;

        public VFilerDetailsViewModel(SynModels.VirtualFiler vfiler)
        {
            ObjectTitle = "vFiler Details";
            EditingObject = VirtualFiler = vfiler;
            AttachCommands();
        }

        public ComposableCommand SelectAllCommand
        {
            get { return selectAllCommand; }
            private set { selectAllCommand = value; }
        }
        public ComposableCommand SelectNoneCommand
        {
            get { return selectNoneCommand; }
            private set { selectNoneCommand = value; }
        }
        public SynModels.VirtualFiler VirtualFiler
        {
            get { return virtualFiler; }
            private set { virtualFiler = value; }
        }
        public object SelectedItem
        {
            // Reading this refreshes IPSpace, so a vFiler with no IPSpace shows "default-ipspace".
            // The IPSpace object itself is returned, which is null in that case.
            get { IPSpace = VirtualFiler.IPSpace == null ? "default-ipspace" : VirtualFiler.IPSpace.Name; return VirtualFiler.IPSpace; }
            set {
                // The zero-representative entry clears the vFiler's IPSpace to null, and so does
                // any value that is not an IPSpace.
                VirtualFiler.IPSpace =
                value is IPSpaceZeroRepresentative ? null : value as SynModels.IPSpace; }
        }

        public string IPSpace
        {
          get { return ipspaceName; }
          set { ipspaceName = value; }
        }

        private void AttachCommands()
        {
            // Both commands run the same code. The true or false value comes from the command
            // parameter, not from which command is invoked.
            SelectAllCommand = new ComposableCommand((param) =>
            {
                SetProtocolValue(param);
            });
            SelectNoneCommand = new ComposableCommand((param) =>
            {
                SetProtocolValue(param);
            });
        }

        private void SetProtocolValue(object param)
        {
            // The text of param must be something bool.Parse accepts, such as "True" or "false";
            // any other text throws a FormatException.
            bool paramValue = bool.Parse(param.ToString());
            VirtualFiler.AllowCifsProtocol = paramValue;
            VirtualFiler.AllowFtpProtocol = paramValue;
            VirtualFiler.AllowHttpProtocol = paramValue;
            VirtualFiler.AllowIscsiProtocol = paramValue;
            VirtualFiler.AllowNfsProtocol = paramValue;
            VirtualFiler.AllowRshProtocol = paramValue;
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new View.VFilerDetailsView();
        }
    }
}

/*
 * Builds the editable option list for one controller from a fixed set of option names, giving each
 * name a row editor that is pre-filled when the controller already holds a value. The constructor
 * creates the collection, wires the double-click and delete commands, then fills the rows.
 * Double-clicking enables the selected row, and deleting clears a row's value while leaving the
 * row in the list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using System.Linq;

using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class ControllerOptionsViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The controller whose Options dictionary supplies initial values; every row editor is
        /// also given this same instance.
        /// </summary>
        private readonly Controller controller;
        private ObservableCollection<ControllerOptionEditorViewModel> optionEditors;
        private ControllerOptionEditorViewModel selectedOption;

        private ComposableCommand gridRowDoubleClickCommand;
        private ComposableCommand deleteCommand;

        /// <summary>
        /// Rows are added in exactly this order, and only these names appear, whatever other keys
        /// the controller's Options may contain.
        /// </summary>
        private readonly string[] options = { "autosupport.enable", "autosupport.from", "autosupport.to", "autosupport.mailhost", "autosupport.minimal.subject.id", "autosupport.support.enable", "autosupport.support.proxy", "autosupport.support.to", "autosupport.support.transport", "cifs.audit.enable", "cifs.home_dir_namestyle", "cifs.home_dirs_public_for_admin", "cifs.max_mpx", "cifs.netbios_aliases", "cifs.nfs_root_ignore_acl", "cifs.per_client_stats.enable", "cifs.perm_check_ro_del_ok", "cifs.show_dotfiles", "cifs.show_snapshot", "cifs.shutdown_msg_level", "cifs.snapshot_file_folding.enable", "disk.auto_assign", "dns.cache.enable", "dns.domainname", "dns.enable", "fcp.enable", "flexcache.enable", "fpolicy.enable", "ip.v6.enable", "iscsi.enable", "nfs.export.allow_provisional_access", "nfs.export.auto-update", "nfs.hide_snapshot", "nfs.per_client_stats.enable", "nfs.tcp.enable", "nfs.tcp.recvwindowsize", "nfs.udp.enable", "nfs.udp.xfersize", "nfs.v3.enable", "nfs.v4.acl.enable", "nfs.v4.enable", "nfs.v4.id.domain", "nfs.v4.read_delegation", "nfs.v4.write_delegation", "nis.domainname", "nis.enable", "nis.servers", "raid.background_disk_fw_update.enable", "raid.disk.copy.auto.enable", "raid.media_scrub.enable", "raid.media_scrub.rate", "raid.media_scrub.spares.enable", "raid.min_spare_count", "raid.mirror_read_plex_pref", "raid.reconstruct.perf_impact", "raid.reconstruct.wafliron.enable", "raid.resync.perf_impact", "raid.scrub.duration", "raid.scrub.enable", "raid.scrub.perf_impact", "raid.scrub.schedule", "raid.timeout", "replication.throttle.enable", "replication.throttle.incoming.max_kbs", "replication.throttle.outgoing.max_kbs", "rsh.enable", "snapmirror.enable", "snapmirror.log.enable", "snapvault.enable", "snmp.access", "snmp.enable", "ssh.access", "telnet.access", "telnet.distinct.enable", "telnet.enable", "timed.enable", "timed.log", "timed.max_skew", "timed.min_skew", "timed.proto", "timed.sched", "timed.servers", "timed.window", "trusted.hosts", "wafl.default_nt_user", "wafl.default_qtree_mode", "wafl.default_security_style", "wafl.default_unix_user", "wafl.maxdirsize", "wafl.nt_admin_priv_map_to_root", "wafl.root_only_chown", "wafl.wcc_minutes_valid" };

        public ControllerOptionsViewModel(Controller controller)
        {
            this.controller = controller;
            Options = new ObservableCollection<ControllerOptionEditorViewModel>();
            AttachCommand();
            // Must run after Options is assigned, because SetUpOptions adds to that collection and
            // would otherwise hit a null reference.
            SetUpOptions();
        }

        private void SetUpOptions()
        {
            foreach(var opt in options)
            {
                // Names missing from the controller still get a row, created without setting
                // Value; names that are present copy the stored value into the editor's Value.
                if(!controller.Options.ContainsKey(opt)) 
                    Options.Add(new ControllerOptionEditorViewModel(controller, opt));
                else
                {
                    Options.Add(new ControllerOptionEditorViewModel(controller, opt) { Value = controller.Options[opt] });
                }

            }
        }
        public ObservableCollection<ControllerOptionEditorViewModel> Options
        {
            get { return optionEditors; }
            private set { optionEditors = value; }
        }

        /// <summary>
        /// The filter is re-evaluated on each enumeration, so it reflects each row's IsSelected
        /// flag at that moment rather than when the property was read.
        /// </summary>
        public IEnumerable<ControllerOptionEditorViewModel> SelectedOptions
        {
            get { return Options.Where(option => option.IsSelected); }
        }
        public ControllerOptionEditorViewModel SelectedOption
        {
            get { return selectedOption; }
            // This setter only stores the row; it raises no change notification itself.
            set { selectedOption = value; }
        }

        public ComposableCommand GridRowDoubleClickCommand
        {
            get { return gridRowDoubleClickCommand; }
            private set { gridRowDoubleClickCommand = value; }
        }
        public ComposableCommand DeleteCommand
        {
            get { return deleteCommand; }
            private set { deleteCommand = value; }
        }
        private void AttachCommand()
        {
            GridRowDoubleClickCommand = new ComposableCommand(DoubleClickRow);
            DeleteCommand = new ComposableCommand(Delete);
        }
        private void DoubleClickRow()
        {
            // Does nothing when no row is selected; otherwise it enables the selected editor and
            // asks that editor to raise its own change notification, so its bound cell updates.
            if( SelectedOption != null )
            {
                SelectedOption.IsEnabled = true;
                SelectedOption.NotfityPropertyChanged();
            }
        }
        /// <summary>
        /// Takes the command parameter as an object; null or any type other than
        /// ControllerOptionEditorViewModel is ignored without error.
        /// </summary>
        private void Delete(object option)
        {
            if(option != null && option is ControllerOptionEditorViewModel)
            {
                var optionView = option as ControllerOptionEditorViewModel;
                // "Deleting" sets the value to an empty string; the editor stays in Options and
                // keeps its option name.
                optionView.Value = string.Empty;
            }            
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// An overridable hook that takes a property name; its body here does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
        }
    }
}

/*
 * Backs an editor for one CIFS share. It offers the share's candidate volumes, a fixed set of
 * access levels, and a sorted list of ACL entry view models built from every ACLEntry in the
 * scenario model. The constructor subscribes to changes in the share's ACL entries and to the
 * share's own property changes, so the list is rebuilt and stale qtree and path values are reset.
 * Adds and deletes run inside an undo group on the model and then refill the list. Picking storage
 * in the browser dialog assigns Volume, and Qtree when one is picked, which in turn triggers the
 * reset handler.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Validation;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    [AutoNotifyPropertyChanged(IncludeNonPublicProperties = true)]
    public class CIFSShareDetailsViewModel : EditorViewModelBase
    {
        private readonly ScenarioModel model;

        /// <summary>
        /// Lists only non-constituent volumes. It takes them from the vserver of the share's
        /// volume, or from the controller of that volume's aggregate when there is no vserver. The
        /// result is empty when the share has no volume or neither owner is set.
        /// </summary>
        public IEnumerable<Volume> Volumes
        {
            get
            {
                if (CIFSShare.Volume != null && CIFSShare.Volume.VServer != null)
                {
                    return CIFSShare.Volume.VServer.Volumes.Where(vol => vol.ConstituentRole == ConstituentRoleType.NotConstituent);
                }
                else if (CIFSShare.Volume != null && CIFSShare.Volume.Aggregate != null && CIFSShare.Volume.Aggregate.Controller != null)
                {
                    return CIFSShare.Volume.Aggregate.Controller.Volumes.Where(vol => vol.ConstituentRole == ConstituentRoleType.NotConstituent);
                }
                return Enumerable.Empty<Volume>();
            }
        }

        public IEnumerable<String> AccessLevels
        {
            get
            {
                // A new array is returned on each read. AddACLEntry stores the chosen string,
                // trimmed, as the new entry's Rights.
                return new string[] { "Full Control", "Read", "Change", "No Access"};
            }
        }

        public CIFSShareDetailsViewModel(CIFSShare cifsShare, ScenarioModel model)
        {
            ObjectTitle = "CIFS Share Details";
            // CIFSShare must be assigned before the next line reads its AccessControlList, and
            // SortedACLEntries must exist before FillACLEntriesList clears it, so these steps keep
            // this order.
            EditingObject = CIFSShare = cifsShare;
            this.model = model;
            SubscribeCollectionChange(CIFSShare.AccessControlList.AclEntries);
            AttachCommads();
            SortedACLEntries = new ObservableCollection<ACLEditorViewModel>();
            FillACLEntriesList();
            CIFSShare.PropertyChanged += new PropertyChangedEventHandler(OnCIFSSharePropertyChange);
        }

        public CIFSShare CIFSShare { get; private set; }

        void OnCIFSSharePropertyChange(object sender, PropertyChangedEventArgs e)
        {
            // When the args are not the extended kind, change is null, and both checks below then
            // treat the event as a real change and clear the dependent values.
            ExtendedPropertyChangedEventArgs change = e as ExtendedPropertyChangedEventArgs;
            if (e.PropertyName == "Volume")
            {
                // Runs after the new volume has been assigned, so the volume is compared with the
                // one the change replaced: the qtree and relative path are cleared whenever the
                // volume is set to null or to another volume.
                if (CIFSShare.Volume==null || change == null || !CIFSShare.Volume.Equals(change.OriginalValue))
                {
                    CIFSShare.Qtree = null;
                    CIFSShare.RelativePath = string.Empty;
                }
                // The volume list is drawn from the share's volume, so a volume picked in the
                // storage browser from another vserver or controller brings its own list.
                OnPropertyChanged("Volumes");
            }
            if (e.PropertyName == "Qtree")
            {
                // As with Volume, the relative path is cleared when the qtree is set to null or
                // to another qtree.
                if (CIFSShare.Qtree == null || change == null || !CIFSShare.Qtree.Equals(change.OriginalValue))
                {
                    CIFSShare.RelativePath = string.Empty;
                }
            }
        }

        // The setters below raise what the unwoven aspects would: the property and the derived
        // enabled flag that the view's buttons follow.
        private string userGroup;
        private string selectedAccessLevel;
        private ACLEditorViewModel selectedACLEntry;

        [AlsoNotifyForDerivedProperties(new string[] { "AddACLEntryEnabled" })]
        public string UserGroup
        {
            get { return userGroup; }
            set { userGroup = value; OnPropertyChanged("UserGroup"); OnPropertyChanged("AddACLEntryEnabled"); }
        }

        [AlsoNotifyForDerivedProperties(new string[] { "AddACLEntryEnabled" })]
        public string SelectedAccessLevel
        {
            get { return selectedAccessLevel; }
            set { selectedAccessLevel = value; OnPropertyChanged("SelectedAccessLevel"); OnPropertyChanged("AddACLEntryEnabled"); }
        }

        public ObservableCollection<ACLEditorViewModel> SortedACLEntries { get; private set; }

        [AlsoNotifyForDerivedProperties(new string[] { "DeleteACLEntryEnabled" })]
        public ACLEditorViewModel SelectedACLEntry
        {
            get { return selectedACLEntry; }
            set { selectedACLEntry = value; OnPropertyChanged("SelectedACLEntry"); OnPropertyChanged("DeleteACLEntryEnabled"); }
        }

        /// <summary>
        /// Both inputs must be non-empty. A value of only spaces counts as non-empty here, even
        /// though AddACLEntry trims it.
        /// </summary>
        public bool AddACLEntryEnabled
        {
            get
            {
                return !string.IsNullOrEmpty(UserGroup) && !string.IsNullOrEmpty(SelectedAccessLevel);
            }
        }
        public bool DeleteACLEntryEnabled
        {
            get
            {
                // The entry named "/" can never be deleted through this view model, because the
                // delete button stays disabled while it is selected.
                return SelectedACLEntry != null && !"/".Equals(SelectedACLEntry.Name);
            }
        }
        public ComposableCommand AddACLEntryCommand { get; private set; }
        public ComposableCommand DeleteACLEntryCommand { get; private set; }

        public ComposableCommand OpenStorageBrowserCommand { get; private set; }
        /// <summary>
        /// The commands are built once, from the constructor, and the view binds to these
        /// instances.
        /// </summary>
        private void AttachCommads()
        {
            AddACLEntryCommand = new ComposableCommand(AddACLEntry);
            DeleteACLEntryCommand = new ComposableCommand(DeleteACLEntry);
            OpenStorageBrowserCommand = new ComposableCommand(OpenStorageBrowser);
        }

        private void OpenStorageBrowser()
        {
            DialogBox dbox = new DialogBox();
            StorageSystemsBrowserView ssBrowser = new StorageSystemsBrowserView();
            StorageSystemsBrowserViewModel vm = new StorageSystemsBrowserViewModel(model);
            // The browser closes the dialog through this command. SelectedItem is read as soon as
            // Show returns.
            vm.CloseDialogBox = new ComposableCommand(dbox.Close);
            ssBrowser.DataContext = vm;

            dbox.Show(ssBrowser, "Storage Browser", null, null, false);

            if (vm.SelectedItem != null)
            {
                if (vm.SelectedItem is Volume)
                {
                    Volume vol = vm.SelectedItem as Volume;
                    CIFSShare.Volume = vol;
                }
                else if (vm.SelectedItem is Qtree)
                {
                    Qtree qt = vm.SelectedItem as Qtree;
                    // Volume is set before Qtree. Assigning a new Volume makes the handler clear
                    // Qtree and RelativePath, so setting Qtree first would wipe the qtree just
                    // chosen.
                    CIFSShare.Volume = qt.Volume;
                    CIFSShare.Qtree = qt;
                }
            }
        }

        private void AddACLEntry()
        {
            // The duplicate check covers every ACLEntry in the whole model, not only this share's.
            // It compares trimmed names case-insensitively, so an existing "Everyone " blocks
            // adding "everyone".
            if (model.OfType<ACLEntry>().Where(acl => acl.UserGroup != null && (String.Compare(acl.UserGroup.Trim(), UserGroup.Trim(), true) == 0)).Count() > 0)
            {
                Notifier.Current.NotifyUser(Message.Level.Error, "duplicate User/Group on the share.");
            }
            else
            {
                string userName = UserGroup.Trim();
                model.UndoProvider.BeginUndoGroup(String.Format("add ACLEntry {0}", userName));
                // The new entry is tied to the share only through its AccessControlList property,
                // set here inside the open undo group.
                var acl = new ACLEntry
                {
                    AccessControlList = CIFSShare.AccessControlList,
                    UserGroup = userName,
                    Rights = SelectedAccessLevel.Trim(),
                };

                // This view model is not kept, because the refill below builds fresh ones.
                // Clearing both inputs afterward resets the form and turns AddACLEntryEnabled
                // false.
                var entry = new ACLEditorViewModel(acl, CIFSShare);
                entry.IsChecked = true;
                UserGroup = null;
                SelectedAccessLevel = null;

                // The group closes once the model changes are made. The list rebuild that follows
                // only recreates view models.
                model.UndoProvider.EndUndoGroup();
                FillACLEntriesList();
            }
        }

        private void DeleteACLEntry()
        {
            // The group label reads SelectedACLEntry's name before the entry is deleted. This
            // needs a selected entry, which DeleteACLEntryEnabled requires for the bound button.
            model.UndoProvider.BeginUndoGroup(String.Format("delete ACLEntry {0}", SelectedACLEntry.Name));
            var entry = SelectedACLEntry;
            entry.Delete();
            model.UndoProvider.EndUndoGroup();
            FillACLEntriesList();
        }

        public override UserControl CreateView()
        {
            return new CIFSShareDetailsView();
        }

        private static VServer GetVServer(CIFSShare cifsShare)
        {
            // Returns null when either the share or its volume is missing, rather than throwing.
            if (cifsShare == null || cifsShare.Volume == null)
            {
                return null;
            }
            return cifsShare.Volume.VServer;
        }
        private void FillACLEntriesList()
        {
            // The whole list is rebuilt on each call, so any selection held in SortedACLEntries
            // points to a discarded view model afterward.
            SortedACLEntries.Clear();
            // Entries without a UserGroup are skipped. One entry is kept per Name, the first
            // found, and the rows are sorted by Name, so entries named "b", "a", "a" give two
            // rows, "a" then "b".
            model.OfType<ACLEntry>().Where(a => (a.UserGroup != null)).GroupBy(e => e.Name).Select(g => g.First())
                .OrderBy(a => a.Name).ToList().ForEach(aclEntry =>
                {
                    ACLEditorViewModel entryVM = new ACLEditorViewModel(aclEntry, CIFSShare);
                    if (CIFSShare.AccessControlList.AclEntries != null)
                    {
                        // A row is checked when this share's own list holds an entry of the same
                        // name that still has a Model. Same-named entries from other shares appear
                        // unchecked.
                        if (CIFSShare.AccessControlList.AclEntries.Where(entry => entry.Name.Equals(aclEntry.Name) && entry.Model != null).Count() > 0)
                        {
                            entryVM.IsChecked = true;
                        }
                    }
                    SortedACLEntries.Add(entryVM);
                });
        }

        private void SubscribeCollectionChange(INotifiableCollection<ACLEntry> i)
        {
            // With a null collection no handler is attached, and the list then refreshes only
            // after adds and deletes made here.
            if (i != null)
            {
                i.CollectionChanged += (s, e) => { ModelChanged(s, e); };
            }
        }
        /// <summary>
        /// Any kind of collection change, whether add, remove or reset, triggers a full rebuild
        /// rather than an incremental update.
        /// </summary>
        public void ModelChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            FillACLEntriesList();
        }
    }
}

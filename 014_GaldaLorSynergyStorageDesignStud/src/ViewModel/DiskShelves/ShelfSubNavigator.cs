/*
 * Keeps a fixed list of shelf models and connects them to the selected storage system. Setting
 * SelectedStorageSystem switches the main editor and refreshes each shelf's supported drives from
 * the mapping of the system's bound platform. Setting SelectedDriveType then adds external shelves
 * of that type, filled with its drives, to the selected system as one undo step. The constructor
 * reads the parent's MainViewModel, so the parent must have one before this is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;
using PostSharp.Aspects.Advices;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class ShelfSubNavigator
    {
        private ShelfConfigProxy selectedDriveType;
        public ScenarioModel ScenarioModel { get; private set; }
        public IEnumerable<ShelfAndSupportedDrives> Shelves { get; private set; }

        public StorageSystem SelectedStorageSystem
        {
            get
            {
                return this.selectedStorageSystem;
            }
            set
            {
                this.selectedStorageSystem = value;
                // Clearing the selection only resets the editor; the shelves' drive lists are left
                // as they are.
                if(value == null)
                {
                    ((INavigateToEditor)DiskShelvesViewModel.MainViewModel).SwitchToEditor(null, false, null);   
                }
                else
                {
                    ((INavigateToEditor)DiskShelvesViewModel.MainViewModel).SwitchToEditor(new StorageSystemShelfGroupsEditor(value), false, null);
                    // The mapping comes from the bound platform, so it is rebuilt on every
                    // selection with a known platform before each shelf receives its drives.
                    var platform = this.SelectedStorageSystem.BoundPlatformIfKnown;
                    // Runs before the platform check, so a system whose platform is unknown leaves
                    // every shelf with no drives instead of drives from the previous system.
                    this.ClearSupportedDrives();
                    if(platform != null)
                    {
                        this.shelfDriveMap = platform.CreateShelfConfigProxyMapping();
                        foreach(var shelf in this.Shelves){
                            shelf.AssignSupportedDrives(this.shelfDriveMap);
                        }
                    }
                }
            }
        }
        private StorageSystem selectedStorageSystem;
        private Dictionary<String, ObservableCollection<ShelfConfigProxy>> shelfDriveMap;

        public void ClearSupportedDrives()
        {
            // While this flag is true, the SelectedDriveType setter skips its build, so any
            // drive-type change raised during clearing adds no shelves.
            this.isClearSupportedDrive = true;
            foreach(var shelf in this.Shelves){
                shelf.ClearSupportedDrives();
            }
            this.isClearSupportedDrive = false;
        }

        private bool isClearSupportedDrive = false;

        public DiskShelvesNavigator DiskShelvesViewModel { get; set; }

        public ComposableCommand DiskShelfContainerCommand { get; private set; }

        public ShelfSubNavigator(DiskShelvesNavigator parentViewModel)
        {
            // Reads through parentViewModel.MainViewModel, so a missing main view model fails
            // here.
            this.ScenarioModel = parentViewModel.MainViewModel.ScenarioModel;
            this.DiskShelvesViewModel = parentViewModel;
            this.PopulateShelves();
        }   

        private void PopulateShelves(){
            // Each shelf is given this navigator, and the list order fixes the order in which
            // Shelves yields them.
            var shelves = new List<ShelfAndSupportedDrives>();
            shelves.Add(new ShelfAndSupportedDrives("DS4243", this));
            shelves.Add(new ShelfAndSupportedDrives("DS14-Mk2-FC", this));
            shelves.Add(new ShelfAndSupportedDrives("DS2246", this));
            shelves.Add(new ShelfAndSupportedDrives("DS14-Mk4-FC", this));
            shelves.Add(new ShelfAndSupportedDrives("DS4486", this));
            shelves.Add(new ShelfAndSupportedDrives("DS14-Mk2-AT", this));
            shelves.Add(new ShelfAndSupportedDrives("DS4246", this));
            this.Shelves = shelves.AsEnumerable();
        }

        public ShelfConfigProxy SelectedDriveType
        {
            get
            {
                return null;
            }
            set
            {
                this.selectedDriveType = value;
                // The build runs only when a system is selected and no clearing is under way;
                // otherwise the value is just stored.
                if(null != SelectedStorageSystem && ! isClearSupportedDrive)
                {
                    bool pairs = this.SelectedStorageSystem.IsMirrored();
                    // A mirrored system gets two shelves, one per pool; any other system gets one.
                    int howMuch = pairs ? 2 : 1;
                    // The second format has no {0}, so for one shelf the count reaches the text
                    // only through the pluralized word {2}.
                    string howMuchWording = pairs ? "add {0} {1} {2} of {3} across 2 pools" : "add {1} {2} of {3}";
                    var wording = String.Format(howMuchWording, howMuch, value.ShelfRow.ShelfName, howMuch.ToWellPluralizedString("shelf"), value.Description);
                    // Begin and end bracket the build so the shelves and their drives undo as one
                    // step; the group is closed even if the build throws.
                    ScenarioModel.UndoProvider.BeginUndoGroup(wording);
                    try
                    {
                        // First() throws on a system with no controllers, and the new shelves are
                        // placed at the first controller's site.
                        var site = this.SelectedStorageSystem.Controllers.First().Site;
                        // Adds howMuch shelves of the chosen shelf row at that site, then fills
                        // them with the chosen drive row.
                        new StorageSystemBuilder(this.SelectedStorageSystem).
                                                WithExternalShelves(value.ShelfRow, howMuch, true, site).
                                                Containing(value.DriveRow, true);
                    }
                    finally
                    {
                        ScenarioModel.UndoProvider.EndUndoGroup();
                    }
                }
            }
        }
    }
}

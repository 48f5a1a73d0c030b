/*
 * Parses a SYSCONFIG-M section as a state machine by swapping NextLineHandler. System lines come
 * first, then disk and shelf lines, with a nested mode for the parts of one shelf. Only lines
 * starting with '!' carry data. They are split into columns: columns[1] names the item and the
 * later columns hold serial, model and further values. Serial-keyed caches of existing drives,
 * shelves and modules keep a repeated serial from adding a second row. Disks and shelves attach to
 * the system asserted from System ID, so Model Name and System Serial Number must come before it
 * to be used.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class ParsesSysConfigM : ParsesAsupSections
    {
        /// <summary>
        /// Built from existing model rows on the first line. If a serial appears twice among those
        /// rows, the last row is kept.
        /// </summary>
        Dictionary<string, PortableModel.DiskDriveRow> drivesBySerial;
        Dictionary<string, PortableModel.ShelfRow> shelvesBySerial;
        Dictionary<string, PortableModel.ShelfModuleRow> modulesBySerial;

        string controllerSerial, controllerModel;
        PortableModel.StorageSystemRow system;
        PortableModel.ControllerRow controller;
        PortableModel.ShelfRow currentShelf;


        public ParsesSysConfigM(AsupParser parser, string sysConfigM) : base(parser, sysConfigM)
        {
            NextLineHandler = FirstLineHandler;
        }

        /// <summary>
        /// The handler is not replaced here, so it runs for each line until System ID switches it.
        /// The null-guarded cache builders do nothing on repeat calls.
        /// </summary>
        void FirstLineHandler(string line)
        {
            InitializeDriveCache();
            InitializeShelfCache();
            InitializeShelfModuleCache();

            LookForSystemDefinitions(line);
            
        }

        void SkipRemainder(string line)
        {
        }

        void LookForSystemDefinitions(string line)
        {
            if (line == null)  // EOF
                return;

            // Every later line goes to SkipRemainder, so no system, disk or shelf rows come from
            // the rest of the section.
            if (line.StartsWith("No medium changers"))
            {
                // Our cheesy parsing code seems to find this in one specific
                // customer SYSCONFIG-M.  We need to SKIP the rest of the file.
                NextLineHandler = SkipRemainder;
                return;
            }

            // An empty line, or one not starting with '!', is skipped before splitting.
            if (line.Length < 1 || line[0] != '!') // Not pertinent line
                return;
            
            string[] columns = SysConfigM.LineSplitter.Split(line);
            string attribute = columns[1];
            string value = columns[2];
            switch (attribute)
            {
                case "System Serial Number":
                    // Each of the three system attributes may appear once; a repeat throws a
                    // failure exception.
                    if (controllerSerial != null)
                        throw Messenger.MakeFailureException(">1 System Serial Number entry in SYSCONFIG-M");
                    controllerSerial = value;
                    break;
                case "Model Name":
                    if (controllerModel != null)
                        throw Messenger.MakeFailureException(">1 Model Name entry in SYSCONFIG-M");
                    controllerModel = value;
                    break;
                case "System ID":
                    if (controller != null)
                        throw Messenger.MakeFailureException(">1 System ID entry in SYSCONFIG-M");
                    // Uses the model read so far; if Model Name has not appeared yet, null is
                    // passed.
                    controller = PortableModel.AssertNewSystemFromImport(controllerModel, value);
                    controller.ImportedSerialNumber = controllerSerial;
                    if (controller.Name == null) 
                        controller.Name = string.Empty;
                    system = controller.StorageSystemRow;

                    // The system phase ends here. The next handler no longer checks for IOXM.
                    NextLineHandler = LookForShelfAndDiskDefinitions;
                    break;
            }

            // Checked for every '!' line in this phase, whatever the switch matched.
            if (attribute.Contains("IOXM"))
                SendingController.StorageSystemRow.HasIOExpansionModule = true;
        }

        private void LookForShelfAndDiskDefinitions(string line)
        {
            if (line == null)  // EOF
                return;


            if (line.Length < 1 || line[0] != '!') // Not pertinent line
                return;

            string[] columns = SysConfigM.LineSplitter.Split(line);

            // A disk serial already cached is ignored. A Cluster Interconnect Adapter entry marks
            // the sending system as a stretch MetroCluster. Anything else is tried as a shelf
            // heading, whose columns 2 to 4 are serial, model and firmware.
            if (columns[1].Equals("Disk Serial Number") && !drivesBySerial.ContainsKey(columns[2]))
                CreateDiskDriveRow(columns);
            else if (columns[1].Contains("Cluster Interconnect Adapter"))
                SendingController.StorageSystemRow.IsStrechMetroCluster = true;
            else
            {
                Match match = SysConfigM.ShelfIdentifierMatcher.Match(columns[1]);

                if (match.Success)
                    StartShelfDefinitions(match, columns[2], columns[3], columns[4]);
            }
        }

        void CreateDiskDriveRow(string[] columns)
        {
            // An entry with no serial or no model creates nothing.
            if (string.IsNullOrEmpty(columns[2]) || string.IsNullOrEmpty(columns[3]))
                return;
            var driveRow = PortableModel.DiskDrive.NewDiskDriveRow();

            driveRow.StorageSystemRow = system;
            // The row stores the serial trimmed and with spaces removed, so ' AB 12' becomes
            // 'AB12'. The cache key below is the column text as it was read.
            driveRow.ImportedSerialNumber = columns[2].ToString().Trim().Replace(" ", string.Empty);
            driveRow.ImportedModelIdentifier = columns[3].Trim();
            PortableModel.DiskDrive.AddDiskDriveRow(driveRow);
            drivesBySerial[columns[2]] = driveRow;
        }

        void StartShelfDefinitions(Match shelfIdentifierMatch, string serial, string model, string firmware)
        {
            // Only trailing whitespace is trimmed before the cache lookup.
            string trimmedSerial = serial.TrimEnd();

            // if True, first entry of this shelf (there will be more) 
            // else, it is additional shelf part or dup 

            if (!shelvesBySerial.ContainsKey(trimmedSerial))
            {

                PortableModel.ShelfRow shelfRow = PortableModel.Shelf.NewShelfRow();
                shelfRow.StorageSystemId = system.StorageSystemId;
                shelfRow.ImportedSerialNumber = trimmedSerial;
                shelfRow.ImportedModelIdentifier = shelfIdentifierMatch.Groups["shelf_model"].Value;

                shelfRow.SetShelfIdAndDriveSlotCountFromDM(PortableModel.DataManagerBasics);
                PortableModel.Shelf.AddShelfRow(shelfRow);

                shelvesBySerial.Add(trimmedSerial, shelfRow);
                currentShelf = shelfRow;
            }
            else
                currentShelf = shelvesBySerial[trimmedSerial];

            // Both new and known shelves switch to part-by-part mode, and any modules found attach
            // to currentShelf.
            NextLineHandler = ContinueShelfDefinitions;
        }

        void ContinueShelfDefinitions(string line)
        {
            // A null, very short or '!'-less line closes the shelf and returns to disk and shelf
            // scanning; null is end of input.
            if (line == null || line.Length < 2 || !line.Contains("!"))
                WrapShelfDefinition(true);
            else
            {
                string[] columns = SysConfigM.LineSplitter.Split(line);
                Match match = SysConfigM.ShelfIdentifierMatcher.Match(columns[1]);

                if (match.Success)
                {
                    string shelf_part = match.Groups["shelf_part"].Value;

                    // An identifier with no part name is the next shelf's heading. The current
                    // shelf closes without a handler reset, because StartShelfDefinitions sets the
                    // handler again.
                    if (shelf_part.Length == 0)
                    {
                        WrapShelfDefinition(false);
                        StartShelfDefinitions(match, columns[2], columns[3], columns[4]);
                    }
                    else if (CanCreateShelfModuleRow(shelf_part))
                    {
                        
                        // LRC, SCM and ESH parts become modules of currentShelf unless their
                        // serial is already cached. Power supplies and any other parts are
                        // ignored, and shelf mode continues.
                        if (!modulesBySerial.ContainsKey(columns[2]))
                            CreateShelfModule(columns[2]);
                    }
                    else if(shelf_part.Equals("Pwr-Supply"))
                        return;
                    
                }
                else
                {
                    // A '!' line that is not a shelf identifier closes the shelf and goes straight
                    // to the disk and shelf handler, so the line is not lost.
                    WrapShelfDefinition(true);
                    LookForShelfAndDiskDefinitions(line);
                }
            }
        }
     
        static bool CanCreateShelfModuleRow(string shelf_part)
        {
            return shelf_part.Equals("LRC") || shelf_part.Equals("SCM") || shelf_part.Equals("ESH");
        }

        void CreateShelfModule(string serial)
        {

            var shelfModule = PortableModel.ShelfModule.NewShelfModuleRow();
            shelfModule.ShelfRow = currentShelf;
            shelfModule.ImportedSerialNumber = serial;
            PortableModel.ShelfModule.AddShelfModuleRow(shelfModule);
            modulesBySerial.Add(serial, shelfModule);
        }

        /// <summary>
        /// startLookingAgain is false only when a new shelf follows at once and sets its own
        /// handler.
        /// </summary>
        void WrapShelfDefinition(bool startLookingAgain)
        {
            if (currentShelf != null)
            {
                currentShelf = null;
            }

            if (startLookingAgain)
                NextLineHandler = LookForShelfAndDiskDefinitions;
        }

        void InitializeDriveCache()
        {
            if (drivesBySerial == null)
            {
                drivesBySerial = new Dictionary<string, PortableModel.DiskDriveRow>();
                foreach (PortableModel.DiskDriveRow driveRow in PortableModel.DiskDrive)
                    drivesBySerial[driveRow.ImportedSerialNumber] = driveRow;
            }
        }
        void InitializeShelfCache()
        {
            if (shelvesBySerial == null)
            {
                shelvesBySerial = new Dictionary<string, PortableModel.ShelfRow>();
                foreach (PortableModel.ShelfRow shelfRow in PortableModel.Shelf)
                    shelvesBySerial[shelfRow.ImportedSerialNumber] = shelfRow;
            }
        }

        void InitializeShelfModuleCache()
        {
            if (modulesBySerial == null)
            {
                modulesBySerial = new Dictionary<string, PortableModel.ShelfModuleRow>();
                foreach (PortableModel.ShelfModuleRow shelfModuleRow in PortableModel.ShelfModule)
                    modulesBySerial[shelfModuleRow.ImportedSerialNumber] = shelfModuleRow;
            }
        }
    }
}

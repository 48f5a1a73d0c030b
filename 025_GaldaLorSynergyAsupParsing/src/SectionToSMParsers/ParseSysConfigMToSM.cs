using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using System.Text.RegularExpressions;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Asup.Parsing;


namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseSysConfigMToSM : ParseAsupSectionsToSM
    {
        private Dictionary<string, Shelf> shelvesBySerial;
        private Dictionary<string, Card> modulesBySerial;
        private Shelf currentShelf;


        public ParseSysConfigMToSM(AsupToSMParser parser, string sysConfigM)
            : base(parser, sysConfigM)
        {
            NextLineHandler = new LineHandler(FirstLineHandler);
        }


        private void FirstLineHandler(string line)
        {
            ParserHelper.InitializeDriveCache(SendingController.StorageSystem);
            InitializeShelfCache();
            InitializeShelfModuleCache();
            LookForShelfAndDiskDefinitions(line);
        }

        private void SkipRemainder(string line)
        {
        }

        private void LookForShelfAndDiskDefinitions(string line)
        {
            if (line == null)
            {
                return;
            }
            else if (line.StartsWith("No medium changers"))
            {
                NextLineHandler = new LineHandler(SkipRemainder);
                return;
            }
            else if (line.Length == 0 || line[0] != '!')
            {
                return;
            }


            string[] columns = Expressions.SysConfigM.LineSplitter.Split(line);

            if (columns[1].Equals("Disk Serial Number") && ParserHelper.GetDriveBySerialNumber(columns[2]) == null)
            {
                CreateDiskDriveRow(columns);
            }
            else
            {
                Match shelfIdMatch = Expressions.SysConfigM.ShelfIdentifierMatcher.Match(columns[1]);
                if (shelfIdMatch.Success)
                {
                    StartShelfDefinitions(shelfIdMatch, columns[2], columns[3], columns[4]);
                }
            }
        }

        private void CreateDiskDriveRow(string[] columns)
        {
            if (String.IsNullOrEmpty(columns[2]) || String.IsNullOrEmpty(columns[3]) ||
                columns[2].Trim().ToLower().Equals("failed") || columns[2].Trim().ToLower().Contains("not available")) 
            {
                return;
            }

            DriveRow driveRow = ParserHelper.GetDMDriveByModelName(columns[3].Trim());
            if (driveRow == null)
            {
                driveRow = ParserHelper.GetDMDriveForThirdPartyDrive(columns[3].Trim());
            }

            Drive drive;
            if (driveRow == null && SendingController.StorageSystem.ImportedModel.StartsWith("V"))
            {
                drive = new ThirdPartyDrive();
            }


            else if (driveRow != null)
            {

                drive = new PhysicalDrive(driveRow);
            }
            else
            {
                drive = new PhysicalDrive();
            }
            drive.StorageSystem = SendingController.StorageSystem;
            drive.ImportedSerialNumber = columns[2].ToString().Trim().Replace(" ", string.Empty);
            drive.ImportedModelIdentifier = columns[3].Trim();
            this.ParserHelper.AddDriveToListOfDrivesBySerialNumber(columns[2], drive);
        }

        private void StartShelfDefinitions(Match shelfIdentifierMatch, string serial, string model, string firmware)
        {
            string serial2 = serial.TrimEnd();    //drop trailing space
            if (!shelvesBySerial.ContainsKey(serial2))
            {
                Shelf shelf = new Shelf();
                shelf.StorageSystem = SendingController.StorageSystem;
                shelf.ImportedSerialNumber = serial2;
                shelf.ImportedModelIdentifier = shelfIdentifierMatch.Groups["shelf_model"].Value;
                shelf.Site = SendingController.Site;
                this.ParserHelper.SetShelfIdAndDriveSlotCountFromDM(shelf);
                shelvesBySerial.Add(serial2, shelf);
                currentShelf = shelf;
            }
            else
            {
                currentShelf = shelvesBySerial[serial2];
            }

            NextLineHandler = new LineHandler(ContinueShelfDefinitions);
        }

        private void ContinueShelfDefinitions(string line)
        {
            if (line == null || line.Length < 2 || !line.Contains("!"))
            {
                WrapShelfDefinition(true);
                return;
            }

            string[] columns = Expressions.SysConfigM.LineSplitter.Split(line);

            Match shelfIdMatch = Expressions.SysConfigM.ShelfIdentifierMatcher.Match(columns[1]);
            if (shelfIdMatch.Success)
            {
                string shelfPart = shelfIdMatch.Groups["shelf_part"].Value;
                if (shelfPart.Length == 0)
                {
                    WrapShelfDefinition(false);
                    StartShelfDefinitions(shelfIdMatch, columns[2], columns[3], columns[4]);
                }
                else if (CanCreateShelfModuleRow(shelfPart))
                {
                    if (!modulesBySerial.ContainsKey(columns[2]))
                    {
                        CreateShelfModule(columns[2]);
                    }
                }
                else if (shelfPart.Equals("Pwr-Supply"))
                {
                }
            }
            else
            {
                WrapShelfDefinition(true);
                LookForShelfAndDiskDefinitions(line);
            }
        }

        private static bool CanCreateShelfModuleRow(string shelf_part)
        {
            return shelf_part.Equals("LRC")
                || shelf_part.Equals("SCM")
                || shelf_part.Equals("ESH")
                || shelf_part.Equals("MODULE");
        }

        private void CreateShelfModule(string serial)
        {

            Card card = new Card();
            card.Controller = currentShelf;
            card.SerialNumber = serial;
            card.Slot = currentShelf.Cards.Count - 1;
            modulesBySerial.Add(serial, card);
        }

        private void WrapShelfDefinition(bool startLookingAgain)
        {
            if (currentShelf != null)
            {
                currentShelf = null;
            }
            if (startLookingAgain)
            {
                NextLineHandler = new LineHandler(LookForShelfAndDiskDefinitions);
            }
        }

        private void InitializeShelfCache()
        {
            if (shelvesBySerial == null)
            {
                shelvesBySerial = new Dictionary<string, Shelf>();
                
                foreach (Shelf shelf in Parser.SendingController.StorageSystem.Shelves)
                {
                    shelvesBySerial[shelf.ImportedSerialNumber] = shelf;
                }
            }
        }

        private void InitializeShelfModuleCache()
        {
            if (modulesBySerial == null)
            {
                modulesBySerial = new Dictionary<string, Card>();
                foreach (Card card in Parser.ScenarioModel.OfType<Card>().Where(c => c.Controller is Shelf))
                {
                    modulesBySerial[card.SerialNumber] = card;
                }
            }
        }
    }
}

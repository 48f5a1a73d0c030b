using System;
using System.Linq;
using static GaldaLor.Synergy.Data.DM;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseSysConfigDToSM : ParseAsupSectionsToSM
    {

        public ParseSysConfigDToSM(AsupToSMParser parser, string sysConfigD)
            : base(parser, sysConfigD)
        {
            ParserHelper.InitializeDriveCache(SendingController.StorageSystem);
            NextLineHandler = new LineHandler(HandleAllLines);
        }

        internal void HandleAllLines(string line)
        {
            if (line == null)
            {
                return;
            }

            Match match = Expressions.SysConfigD.DiskMatcher.Match(line);
            if (!match.Success)
            {
                CheckLineForVirtualSwitchAndRefuseParsingIfSo(line);
                return;
            }
            string serial_num = match.Groups["serial"].Value.Trim();
            if (serial_num.Contains("Not available")) 
            {
                Messenger.AddWarning("Failed disk drive detected: {0}",
                    match.Groups["device"].Value);
                return;
            }
            serial_num = serial_num.Replace(" ", string.Empty);

            Drive drive = ParserHelper.GetDriveBySerialNumber(serial_num);
            if (drive == null)
            {
                drive = new PhysicalDrive();
                drive.StorageSystem = SendingController.StorageSystem;
                drive.ImportedSerialNumber = serial_num;
            }

            string device_ = match.Groups["device"].Value.Trim();

            if (drive is PhysicalDrive)
            {
                Match positionMatch = Expressions.SysConfigD.LookForDeviceStringWithPositionInCarrier.Match(device_);
                if (positionMatch.Success)
                {
                    (drive as PhysicalDrive).PositionInCarrier = int.Parse(positionMatch.Groups["position"].Value.Trim());
                }

                string shelf = match.Groups["shelf"].Value.Trim();
                if (shelf != "?" && shelf != "-")
                {
                    (drive as PhysicalDrive).ImportedShelfNumber = Convert.ToInt32(match.Groups["shelf"].Value);
                }

                string bay = match.Groups["bay"].Value.Trim();
                if (bay != "?" && bay != "-")
                {
                    (drive as PhysicalDrive).ShelfBay = Convert.ToInt32(match.Groups["bay"].Value);
                    (drive as PhysicalDrive).ShelfSlot = Convert.ToInt32(match.Groups["bay"].Value);
                }

            }
            ExtendsShelfAndDrive.RegisterDeviceForController(drive, SendingController, device_);
            this.ParserHelper.AddDriveToListOfDrivesBySerialNumber(serial_num, drive);
            return;

        }

        private void CheckLineForVirtualSwitchAndRefuseParsingIfSo(string line)
        {
            if (line.Contains("Virtual Switch"))
            {
                throw Messenger.MakeRefusalException("Virtual Switches not supported");
            }
        }

    }
}

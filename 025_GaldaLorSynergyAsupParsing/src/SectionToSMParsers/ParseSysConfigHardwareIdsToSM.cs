using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.CommonMath;
using System.Globalization;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseSysConfigHardwareIdsToSM : ParseAsupSectionsToSM
    {
        private int currentSlot;

        public ParseSysConfigHardwareIdsToSM(AsupToSMParser parser, string sysconfigHardwareIds)
            : base(parser, sysconfigHardwareIds)
        {
            NextLineHandler = new LineHandler(HandleAllLines);
        }

        internal void HandleAllLines(string line)
        {
            if (line == null)
            {
                AddFCVICardForFMCIfMissingForFMCSystem();
                return;
            }

            Match SysConfigHardwareIdsMatch = Expressions.SysConfigHardwareIds.SysConfigHardwareIdsMatcher.Match(line);

            if (!SysConfigHardwareIdsMatch.Success)
            {
                return;
            }

            string slot = SysConfigHardwareIdsMatch.Groups["slot"].ToString().Trim();
            this.currentSlot = Convert.ToInt32(slot);
            string vendor_number = SysConfigHardwareIdsMatch.Groups["vendor_number"].ToString().Trim();
            string device_number = SysConfigHardwareIdsMatch.Groups["device_number"].ToString().Trim();
            string sub_number = SysConfigHardwareIdsMatch.Groups["sub_number"].ToString().Trim();

            if (vendor_number.Contains(":")) //Disregard values on this format 0000:02:09.0, since these are pci_bus_addr usually found on models starting with S.
            {
                return;
            }

            StorageSystem storageSystem = SendingController.StorageSystem;
            
            CardRow cardRow = LookForMatchingCardRow(storageSystem.BoundPlatformIfKnown,
                                                     Convert.ToInt32(slot),
                                                     vendor_number,
                                                     device_number,
                                                     sub_number);

            InsertCard(Convert.ToInt32(slot), cardRow);
        }

        private CardRow LookForMatchingCardRow(BoundPlatformOSRow boundPlatform, int slot, string vendorNum, 
                                                string deviceNum, string subNum)
        {
            SysConfigCardRow[] sysConfigCardRows = GetMatchingDMSysConfigCardRows(vendorNum, deviceNum, subNum);
            
            CardRow[] cardRows = GetMatchingDMCardRows(sysConfigCardRows);

            if (cardRows.Count() == 1)
            {
                return cardRows.Single();
            }

            if (boundPlatform != null)
            {
                return GetMatchedPartCardRowByBoundPlatformOSAndSlot(boundPlatform, cardRows, slot);
            }

            return null;
        }

        private CardRow[] GetMatchingDMCardRows(SysConfigCardRow[] sysConfigCardRows)
        {
            List<CardRow> acceptedCards = new List<CardRow>();
            foreach (SysConfigCardRow sysConfigCardRow in sysConfigCardRows)
            {
                CardRow cardRow = GetMatchingDMCardRow(sysConfigCardRow.PartNumberMask);
                if (cardRow != null)
                {
                    acceptedCards.Add(cardRow);
                }
            }

            return acceptedCards.ToArray();
        }

        private void InsertCard(int slot, CardRow cardRow)
        {
            if (cardRow == null) return;
            if (IsCardAlreadyInsertedOnSameSlot(slot, cardRow.PartNumber)) return;

            Card card = new Card();
            card.Controller = SendingController;
            card.Slot = slot;
            card.PartNumberMask = cardRow.PartNumber;

            if (cardRow != null)
            {
                card.PartNumberMask = cardRow.PartNumber;
                card.Description = cardRow.PartDescription;
                CreatePorts(card, cardRow);
            }
        }

        private void CreatePorts(Card card, CardRow cardRow)
        {
            if (card.Ports.Count() > 0)
            {
                return;
            }

            var portInformations = DecodesCardPortInformation.GetPortInformation(cardRow);
            bool isTarget;

            foreach (PortInformation portInformation in portInformations)
            {
                isTarget = !(cardRow.IsIsTargetNull() || !cardRow.IsTarget.Equals("yes"));
                if (card.Controller is Controller)
                {
                    var controller = card.Controller as Controller;
                    string tempIdentifer = string.Format("{0}{1}", card.Slot, portInformation.Identifier);
                    if (controller.OnboardPortConfiguration.ContainsKey(tempIdentifer))
                        isTarget = (controller.OnboardPortConfiguration[tempIdentifer].Equals("Initiator")) ? false : true;
                }

                CardBuilder.MakeAndAttachPort(card, portInformation, isTarget);
            }
        }
        private CardRow GetMatchingDMCardRow(string partNumberMask)
        {
            CardRow cardRow = CardCompatibilityIndex.DefaultInstance.GetCardOrDefault(partNumberMask);

            if (cardRow == null)
            {
                cardRow = CardCompatibilityIndex.DefaultInstance.GetCardStartsWithPartNumberMask(partNumberMask);
            }

            return cardRow;
        }

        private bool IsCardAlreadyInsertedOnSameSlot(int slot, string partNumberMask)
        {
            return SendingController.Cards.Where(c => c.Slot.Equals(slot) && (c.PartNumberMask.Equals(partNumberMask) || c.PartNumberMask.StartsWith(partNumberMask))).Count() > 0;
        }


        private CardRow GetMatchedPartCardRowByBoundPlatformOSAndSlot(BoundPlatformOSRow boundPlatform,
                                                                      CardRow[] cardRows, int slot)
        {
            IList<BoundPlatformOSCardRow> matchedCards = new List<BoundPlatformOSCardRow>();
            foreach (CardRow cardRow in cardRows)
            {
                var boundPlatformOSCardRows = boundPlatform.GetBoundPlatformOSCardRows().Where(r => r.CardRow.PartNumber.Equals(cardRow.PartNumber));
                foreach (BoundPlatformOSCardRow bpcr in boundPlatformOSCardRows)
                {
                    var boundPlatformOSCardSlotPrefsRows = bpcr.GetBoundPlatformOSCardSlotPrefsRows();
                    if (boundPlatformOSCardSlotPrefsRows
                        .Where(s => s.SlotNumber.Equals(slot)).Count() > 0)
                    {
                        matchedCards.Add(bpcr);
                    }

                }
            }

            if (matchedCards.Count == 0) return null;
                

            if (matchedCards.Count() == 1)
            {
                return matchedCards.Single().CardRow;
            }

            return GetMatchedCardBasedOnPriority(matchedCards.ToArray());

        }

        private CardRow GetMatchedCardBasedOnPriority(BoundPlatformOSCardRow[] matchedCardBySlot)
        {
            return matchedCardBySlot.OrderBy(row => row.CardPriority).First().CardRow;
        }

        private SysConfigCardRow[] GetMatchingDMSysConfigCardRows(string vendorNumber, string deviceNumber, string subNumber)
        {
            IEnumerable<SysConfigCardRow> matchingRows = Parser.DataManager.SysConfigCard.Rows.Cast<SysConfigCardRow>();
            int vnum = UnHex(vendorNumber), dnum = UnHex(deviceNumber), snum = UnHex(subNumber);
            matchingRows = matchingRows.Where(c => UnHex(c.VendorNum) == vnum && UnHex(c.DeviceNum) == dnum && UnHex(c.SubNum) == snum);
            return matchingRows.ToArray();
        }

        public static int UnHex(string input)
        {

            if (input.Equals("0")) return 0;
            if (!input.StartsWith("0x") && !input.StartsWith("0X")) return Convert.ToInt32(input);

            string hexSubstring = input.Substring(2).ToLower();
            return Int32.Parse(hexSubstring, NumberStyles.HexNumber);

        }

        //on fabric MetroCluster systems the FC/VI card may be missing from the section.
        //this method will generate the card in those instances. 
        private void AddFCVICardForFMCIfMissingForFMCSystem()
        {
            StorageSystem storageSystem = Parser.ScenarioModel.StorageSystems.First();

            if (!storageSystem.IsFabricMetroCluster) return;

            MetroClusterBuilder metroBuilder = new MetroClusterBuilder(storageSystem);

            int op = storageSystem.Controllers.SelectMany(c => c.Cards).Where(card => card.Description != null && card.Description.Contains("FC/VI")).Count();
            if (op == 0)
            {
                metroBuilder.WithFCVICard();
                metroBuilder.BuildFCVICable("0");
            }
        }
    }
}

/*
 * Maps each PCI card line of a sysconfig hardware-id section to a part number mask from the data
 * dictionary, and adds one Card row per controller, slot and mask. HandleAllLines parses the slot,
 * vendor, device and sub ids, then resolves the storage system's bound platform/OS row once and
 * caches it. When none can be found, even by searching nearby OS versions, every later line is
 * ignored. Cards are matched by numeric id, and ties are broken by the platform's slot
 * preferences, then by OS id, then by card type. A line that yields no mask is retried with the
 * bound platform returned for the opposite cluster flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldaLor.Synergy.Asup.Parsing.Expressions;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Portability;


namespace GaldaLor.Synergy.Asup.Parsing
{
    public class ParsesSysConfigHardwareIds : ParsesAsupSections
    {
        /// <summary>
        /// Candidate card carrying the OS id of the slot-preference row it matched, used to break
        /// ties between cards with identical ids.
        /// </summary>
        class CardRowDetail
        {
            public String PartNumberMask { get; set; }
            public int OSId { get; set; }
            public String SDSCardType { get; set; }
        }

        /* special property to prepare elements according to relevance*/
        BoundPlatformOSRow cachedboundPlatform;
        /// <summary>
        /// Starts true, meaning no lookup has failed yet. Once set false it stays false, and
        /// HandleAllLines skips all remaining lines.
        /// </summary>
        bool foundBoundPlatform = true;

        public ParsesSysConfigHardwareIds(AsupParser parser, string sysconfigHardwareIds)
            : base(parser, sysconfigHardwareIds)
        {
            this.NextLineHandler = this.HandleAllLines;
        }

        /* Make sure to parse the fastest way you can.  
         * This is very time sensitive.  
         * It uses data from DataDictionaryData binded to 
         * the DataManager */
        internal void HandleAllLines(string line)
        {
            if (line == null)
                return;

            var match = Expressions.SysConfigHardwareIds.SysConfigHardwareIdsMatcher.Match(line);
            if (!match.Success)
                return;

            string slot = match.Groups["slot"].ToString().Trim();
            string vendor_number = match.Groups["vendor_number"].ToString().Trim();
            string device_number = match.Groups["device_number"].ToString().Trim();
            string sub_number = match.Groups["sub_number"].ToString().Trim();

            // Lines whose vendor field contains a colon are not treated as card ids and are
            // skipped before any lookup.
            if (vendor_number.Contains(":"))
                return;

            // More than one controller on the storage system counts as a cluster. The flag only
            // affects the first lookup, since the result is cached afterwards.
            bool isCluster = this.SendingController.StorageSystemRow.GetControllerRows().Length > 1;
            PreCacheDMBoundPlatformOS(isCluster);

            if (!foundBoundPlatform)
            {
                return;
            }

            // Convert.ToInt32 throws FormatException if the slot text is not an integer.
            String partNumberMask = LookForCardRowDetail(cachedboundPlatform,
                                                        Convert.ToInt32(slot),
                                                        vendor_number,
                                                        device_number,
                                                        sub_number);
            InsertCardRowIfPartNumberMaskIsNotNull(Convert.ToInt32(slot), partNumberMask);

            /* try with the other platform */
            if (String.IsNullOrEmpty(partNumberMask))
            {
                // This row is looked up fresh on each line and is not cached; its result only
                // feeds this retry.
                var newCachedboundPlatform = GetDMBoundPlatformOS(!isCluster); //try the other one
                partNumberMask = LookForCardRowDetail(newCachedboundPlatform,
                                                Convert.ToInt32(slot),
                                                vendor_number,
                                                device_number,
                                                sub_number);
                InsertCardRowIfPartNumberMaskIsNotNull(Convert.ToInt32(slot), partNumberMask);

            }
        }

        private void PreCacheDMBoundPlatformOS(bool cluster)
        {
            // Once a lookup has returned null, no further lookup is attempted.
            if (foundBoundPlatform == false)
                return;

            if (cachedboundPlatform == null)
            {
                var boundPlatformOSRow = this.GetDMBoundPlatformOS(cluster);
                if (boundPlatformOSRow == null)
                {
                    foundBoundPlatform = false;
                    return;
                }
                cachedboundPlatform = boundPlatformOSRow;
            }
        }

        private string LookForCardRowDetail(BoundPlatformOSRow boundPlatform, int slot, string vendorNum, string deviceNum, string subNum)
        {
            SysConfigCardRow[] matchedRows = this.GetMatchingDMCardRows(vendorNum, deviceNum, subNum);

            String partNumberMask = String.Empty;

            // A single id match is taken as is, without checking platform or slot. Zero or several
            // matches go through the slot-preference filter, which gives empty for zero.
            if (matchedRows.Count() == 1)
            {
                partNumberMask = matchedRows.Single().PartNumberMask;
            } 
            else
            {
                partNumberMask = GetMatchedPartNumberMaskByPlatformAndSlot(boundPlatform, matchedRows, slot.ToString());
            }

            if (String.IsNullOrEmpty(partNumberMask))
                return String.Empty;

            return partNumberMask;
        }

        private void InsertCardRowIfPartNumberMaskIsNotNull(int slot, String partNumberMask)
        {
            if (String.IsNullOrEmpty(partNumberMask))
                return;

            // Prevents a duplicate Card row when the same card is reported again for this
            // controller and slot, including through the retry in HandleAllLines.
            if (this.IsCardAlreadyInsertedOnSameSlot(slot, partNumberMask))
                return;

            var cardRow = this.PortableModel.Card.NewCardRow();
            cardRow.ControllerId = SendingController.ControllerId;
            cardRow.Slot = slot;
            cardRow.PartNumberMask = partNumberMask;
            
            this.PortableModel.Card.AddCardRow(cardRow);
        }

        private bool IsCardAlreadyInsertedOnSameSlot(int slot, string partNumberMask)
        {

            // Scans the whole Card table on every insert.
            var matchingCardCount = (from c in this.PortableModel.Card 
                       where c.ControllerId.Equals(SendingController.ControllerId) 
                       && c.Slot.Equals(slot)
                       && c.PartNumberMask.Equals(partNumberMask)
                       select c).ToArray().Count();
            return matchingCardCount > 0;
        }

        private string GetMatchedPartNumberMaskByPlatformAndSlot(BoundPlatformOSRow boundPlatform, 
                                                                        SysConfigCardRow[] cardRows,
                                                                        string slot)
        {
            IList<CardRowDetail> detailCards = new List<CardRowDetail>();
            string query = string.Empty;
            foreach (var row in cardRows)
            {
                // This is a DataTable filter expression. Single quotes in the mask are doubled so
                // they stay inside the quoted literal, e.g. O'X becomes 'O''X'.
                query = string.Format("PlatformModelId = {0} AND PartNumberMask = '{1}'",
                                boundPlatform.PlatformModelId,
                                row.PartNumberMask.Replace("'", "''"));
                var cardSlotRows = PortableModel.DataManagerBasics.SysConfigCardSlot.Select(query) as SysConfigCardSlotRow[];

                //I need the OSId => for distinguish prefered cards
                var preferredCard = from prefRow in cardSlotRows
                                    where prefRow.OrderedSlotPreferences.Split(",".ToCharArray()).Contains(slot) 

                                    select new CardRowDetail() 
                                    { 
                                        PartNumberMask = row.PartNumberMask, 
                                        SDSCardType = row.SDS_CardType, 
                                        OSId = prefRow.OSId };

                foreach (var item in preferredCard)
                {
                    detailCards.Add(item);
                }
            }

            if (detailCards == null)
                return String.Empty;

            // Exactly one slot-eligible candidate wins outright; zero or several go on to the OS
            // id filter.
            if (detailCards.Count() == 1)
                return detailCards.Single().PartNumberMask;

            return this.GetMatchedPartNumberMaskFilteredByOSId(boundPlatform, detailCards.ToArray());
        }

        /* FILTER IS PROVIDED BY OSId */
        private string GetMatchedPartNumberMaskFilteredByOSId(
            BoundPlatformOSRow boundPlatform, 
            CardRowDetail[] matchedPartNumberMasks)
        {
            string partNumberMask = String.Empty;

            // Keeps only candidates whose OS id equals the bound platform's. None gives empty, and
            // exactly one gives its mask.
            var byVersionEquals = from card in matchedPartNumberMasks
                                  where card.OSId == boundPlatform.OSId
                                  select card;

            switch (byVersionEquals.Count())
            {
                case 0:
                    return String.Empty;
                case 1:
                    return byVersionEquals.Single().PartNumberMask;
                default:
                    /* if there is such combination of cardType+OSId+slot, we are not processing the CardType
                     *  if not, we rely on the cardType property of the last successful match*/
                    var sdsCardType = byVersionEquals.FirstOrDefault().SDSCardType;
                    var byVersionsEqualsAndCardType = from row in byVersionEquals
                                                      where row.SDSCardType != sdsCardType
                                                      select row;
                    if (byVersionsEqualsAndCardType.Count() == 1)
                    {
                        return byVersionsEqualsAndCardType.Single().PartNumberMask;
                    }
                    /* return nothing constancy*/
                    return partNumberMask;
            }
        }

        private BoundPlatformOSRow GetDMBoundPlatformOS(bool cluster)
        {
            // A bound platform/OS row already attached to the storage system is used directly.
            // Otherwise the platform model's versioned rows are searched by the imported OS
            // version.
            var boundPlatformOS = SendingController.StorageSystemRow.GetRespectiveBoundPlatformOSRow();
            if (boundPlatformOS != null)
                return boundPlatformOS;

            var platformModelRow = SendingController.StorageSystemRow.GetRespectivePlatformModeRow();
            if (platformModelRow == null || platformModelRow.VersionedSelves.Count == 0)
                return null;

            string wantedVersion = SendingController.StorageSystemRow.ImportedOperatingSystemVersion;
            return this.GeDMBoundPlatformOSByOtherVersion(wantedVersion, platformModelRow.VersionedSelves);
        }

        private BoundPlatformOSRow GeDMBoundPlatformOSByOtherVersion(string wantedVersion,
                                                                        Dictionary<string, BoundPlatformOSRow> versionSelves)
        {
            // Parts missing from the version string parse as -1 through GetIntValueFromString.
            var match = Expressions.SysConfigHardwareIds.ModelVersion.Match(wantedVersion);

            if (!match.Success)
                return null;

            string version = match.Groups["version"].Value;
            int major = GetIntValueFromString(match.Groups["major"].Value);
            int minor = GetIntValueFromString(match.Groups["minor"].Value);
            int build = GetIntValueFromString(match.Groups["build"].Value);
            int revision = GetIntValueFromString(match.Groups["revision"].Value);

            // No search is made when minor, build and revision all parse as 0. Since missing parts
            // are -1, this needs all three written out.
            if ((minor == 0) && (build == 0) && (revision == 0))
                return null;

            // The nearest lower version is preferred, and the upward search runs only when nothing
            // lower is found. Any substitute triggers a warning.
            var closeVersion = FindDMBoundPlatformOSByLowerVersion(versionSelves, major, minor, build, revision);

            if (closeVersion == null)
                closeVersion = FindDMBoundPlatformOSByHigherVersion(versionSelves, major, minor, build, revision);

            if (closeVersion != null)
                Messenger.AddWarning("Parser had to match Model against {0} instead of {1} for PCI Card data.",
                                                        closeVersion.Version,
                                                        SendingController.StorageSystemRow.ImportedOperatingSystemVersion);

            return closeVersion;
        }

        private int GetIntValueFromString(string value)
        {
            // Empty means the part was absent; non-numeric text throws FormatException.
            return ((String.IsNullOrEmpty(value)) ? -1 : Convert.ToInt32(value));
        }

        /* Looks for the immediate Lowest version of the imported OSVersion from data dictionary */
        private BoundPlatformOSRow FindDMBoundPlatformOSByLowerVersion(Dictionary<string, BoundPlatformOSRow> versionSelves,
                                                                        int major, int minor, int build, int revision)
        {
            int versionLevel = GetVersionLevel(minor, build, revision);
            var model = GetModelByLowerVersion(versionSelves, versionLevel, major, minor, build, revision);
            return model;

        }

        /* Looks for the immediate Upper version of the imported OSVersion from data dictionary */
        private BoundPlatformOSRow FindDMBoundPlatformOSByHigherVersion(Dictionary<string, BoundPlatformOSRow> versionSelves,
                                                                        int major, int minor, int build, int revision)
        {
            int versionLevel = GetVersionLevel(minor, build, revision);
            return GetModelByUpperVersion(versionSelves, versionLevel, major, minor, build, revision);
        }

        /// <summary>
        /// Recursive downward search that tries the exact version first, then decrements the lowest
        /// present part. E.g. 9.5.3 tries 9.5.3, 9.5.2, 9.5.1 and 9.5.0, then build becomes -1 so
        /// 9.5 is tried, then 9.4 down to 9.0. When minor reaches -1, all three parts are -1 and
        /// the search ends; versions such as 9.4.9 are never tried.
        /// </summary>
        private BoundPlatformOSRow GetModelByLowerVersion(Dictionary<string, BoundPlatformOSRow> versionSelves,
                                                                int versionLevel, int major, int minor, int build, int revision)
        {
            if ((minor == -1) && (build == -1) && (revision == -1))
                return null;

            var newVersion = GetVersion(major, minor, build, revision);
            var model = GetModelByVersion(versionSelves, newVersion);

            if (model == null)
            {
                if (revision > -1) { revision -= 1; }
                else if (build > -1) { build -= 1; }
                else if (minor > -1) { minor -= 1; }

                model = GetModelByLowerVersion(versionSelves, versionLevel, major, minor, build, revision);

                if (model != null)
                    return model;
            }
            return model;
        }

        /// <summary>
        /// Recursive upward search bounded at 9 per part, which steps the part matching
        /// versionLevel and drops a level when that part is exhausted. E.g. 9.5.3 (level 3) tries
        /// 9.5.3 to 9.5.9, retries 9.5.9 at level 2, then resets build to -1 and tries 9.5, 9.6 up
        /// to 9.9. The level then falls to 1 and null is returned.
        /// </summary>
        private BoundPlatformOSRow GetModelByUpperVersion(Dictionary<string, BoundPlatformOSRow> versionSelves,
                                                                int versionLevel, int major, int minor, int build, int revision)
        {
            if ((minor == 9) && (build == 9) && (revision == 9))
                return null;

            var newVersion = GetVersion(major, minor, build, revision);
            var model = GetModelByVersion(versionSelves, newVersion);

            if (model == null)
            {
                if ((revision > -1) && (revision < 9) && (versionLevel == 4))
                    revision += 1;
                else if ((build < 9) && (versionLevel == 3))
                {
                    build += 1;
                    // When a level-4 search has exhausted revision and moved to build, the
                    // revision is dropped so the next try is a three-part version.
                    if (revision == 9) revision = -1;
                }
                else if ((minor < 9) && (versionLevel == 2))
                {
                    minor += 1;
                    // Undoes the minor step when build had reached 9, so the next try is the
                    // two-part form of the same minor, e.g. 9.5.9 is followed by 9.5.
                    if (build == 9)
                    {
                        minor -= 1;
                        build = -1;
                    }
                }
                else
                {
                    versionLevel -= 1;
                    if (versionLevel <= 1)
                        return null;
                }
                model = GetModelByUpperVersion(versionSelves, versionLevel, major, minor, build, revision);

                if (model != null)
                    return model;
            }
            return model;
        }

        private String GetVersion(int major, int minor, int build, int revision)
        {
            // Builds the dictionary key from the parts that are present: (9, 5, -1, -1) gives
            // "9.5" and (9, 5, 3, -1) gives "9.5.3".
            String version = major.ToString();
            if ((minor > -1) || (build > -1))
                version = version + "." + minor;

            if ((build > -1) || (revision > -1))
                version = version + "." + build;

            if (revision > -1)
                version = version + "." + revision;
            return version;
        }

        private int GetVersionLevel(int minor, int build, int revision)
        {
            if (revision > -1)
                return 4;
            if (build > -1)
                return 3;
            if (minor > -1)
                return 2;
            // Returns 0 rather than 1 when only the major is present. The upward search stops
            // once the level drops to 1 or below.
            return 0;
        }

        private BoundPlatformOSRow GetModelByVersion(Dictionary<string, BoundPlatformOSRow> versionSelves, 
                                                     String newVersion)
        {
            // Keys are compared as exact strings, so "9.5" and "9.5.0" are different versions.
            if (versionSelves.ContainsKey(newVersion))
                return versionSelves[newVersion];
            return null;
        }

        private SysConfigCardRow[] GetMatchingDMCardRows(String vendorNumber, String deviceNumber, String subNumber)
        {
            var p = this.PortableModel.DataManagerBasics;
            // Every SysConfigCard row is scanned, and its ids are converted with UnHex, on each
            // call.
            var cardRows = from SysConfigCardRow c in p.SysConfigCard.Rows select c;

            int vnum = UnHex(vendorNumber);
            int dnum = UnHex(deviceNumber);
            int snum = UnHex(subNumber);

            // Ids are compared as integers, so "0x10" in the section matches "16" in the
            // dictionary.
            var matchedRows = from c in cardRows
                              where UnHex(c.VendorNum).Equals(vnum) &&
                                   UnHex(c.DeviceNum).Equals(dnum) &&
                                   UnHex(c.SubNum).Equals(snum)
                              select c;

            return matchedRows.ToArray();
        }

        public static int UnHex(String input)
        {
            if (input.Equals("0"))
                return 0;

            // Text without a 0x or 0X prefix is read as decimal, so "10" is ten, not sixteen.
            // "0x1077" is read as hex and gives 4215. Non-numeric text throws FormatException.
            if (!input.StartsWith("0x") && !input.StartsWith("0X"))
            {
                return Convert.ToInt32(input);
            }
            String number = input.Substring(2).ToLower();
            return int.Parse(number, System.Globalization.NumberStyles.HexNumber);
        }
    }
}

/*
 * Works out how many shelf-connection ports of each type a bound platform can offer, split into
 * ports built into the platform model and ports added by storage cards. The constructor runs both
 * counts and joins them into one PortCounts per ShelfConnectionType value. The card count takes,
 * for each type, the storage card with the highest port count times slot-preference rows, scaled
 * by the controller count. The on-board count reads the FC and SAS columns of the model row and
 * treats null as zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Things
{
    public class BoundPlatformShelfPortCounter
    {
        public BoundPlatformShelfPortCounter(BoundPlatformOSRow boundPlatform)
        {
            var portsInCards = CountPortsInCards(boundPlatform);
            var portsOnBoard = CountOnBoardPorts(boundPlatform);

            PortCountsByType = GetValidPortTypes().ToDictionary(portType => portType, portType =>
                {
                    // Both lookups need every enum value present as a key. CountOnBoardPorts seeds
                    // all of them, and CountPortsInCards writes each one, using zero when no card
                    // matches.
                    var fromCards = portsInCards[portType];
                    return new PortCounts(portsOnBoard[portType], fromCards);
                });
        }

        public Dictionary<ShelfConnectionType, PortCounts> PortCountsByType { get; private set; }

        private Dictionary<ShelfConnectionType, int> CountPortsInCards(BoundPlatformOSRow boundPlatform)
        {
            // For each unique shelf port type, determine the number of ports exposed by whichever card offers the most (assuming at least 1 of the card is present).
            // Then multiply by the number of controllers.

            var countsByPortType = new Dictionary<ShelfConnectionType, int>();
            var cardRows = boundPlatform.GetBoundPlatformOSCardRows();
            // Only cards whose category text contains "Storage" are counted, and the match is
            // case-sensitive.
            var storageCardRows = cardRows.Where(row => row.CardCategoryRow.CardCategory.Contains("Storage"));
            // Cards whose first port type is neither FC nor SAS get null details and are dropped.
            // The rest are sorted largest first by port count times slot preferences. The query is
            // deferred, so it runs again for each port type below.
            var annotatedCards = storageCardRows.Select(cardRow => new { CardRow = cardRow, InitiatorDetails = GetInitiatorDetails(cardRow), SlotPrefs = cardRow.GetBoundPlatformOSCardSlotPrefsRows().Count() }).
                Where(annotatedCard => annotatedCard.InitiatorDetails != null).  // silently ignore cards we can't handle (probably better to throw)
                OrderByDescending(annotatedCard => annotatedCard.InitiatorDetails.PortCount * annotatedCard.SlotPrefs);

            foreach (var connectionType in GetValidPortTypes())
            {
                // Because of the descending sort, the first match gives the most ports for this
                // type. For example, a 4-port card with 2 slot preferences scores 8 and beats a
                // 6-port card with 1, which scores 6.
                var bestCard = annotatedCards.FirstOrDefault(annotatedCard => annotatedCard.InitiatorDetails.ShelfConnectionType.Equals(connectionType));
                if (bestCard != null)
                {
                    // For example, 4 ports times 2 slot preferences on a model with 2 controllers
                    // gives 16.
                    countsByPortType[connectionType] = bestCard.InitiatorDetails.PortCount * bestCard.SlotPrefs * boundPlatform.PlatformModelRow.GetControllerCount();
                }
                else
                {
                    countsByPortType[connectionType] = 0;
                }
            }

            return countsByPortType;
        }

        private InitiatorDetails GetInitiatorDetails(BoundPlatformOSCardRow cardRow)
        {
            // Only the first decoded port entry decides the card's type.
            var type = DecodesCardPortInformation.GetPortInformation(cardRow.CardRow).FirstOrDefault().Type;
            if (!type.HasFlag(PortType.FibreChannel) && !type.HasFlag(PortType.SerialAttachedSCSI))
            {
                return null;
            }
            var shelfConnectionType = GetShelfConnectionType(type);

            return new InitiatorDetails() { PortCount = cardRow.CardRow.PortCount, ShelfConnectionType = shelfConnectionType };
        }

        public static ShelfConnectionType GetShelfConnectionType(PortType type)
        {
            // FC is tested first, so a type carrying both flags maps to FC.
            if (type.HasFlag(PortType.FibreChannel))
            {
                return ShelfConnectionType.FC;
            }

            if (type.HasFlag(PortType.SerialAttachedSCSI))
            {
                return ShelfConnectionType.SAS;
            }

            // Within this class this is never reached, because GetInitiatorDetails returns null
            // for such types first.
            throw new ArgumentOutOfRangeException("connectionTypeSegment", string.Format("Didn't recognise type segment: {0}", type));
        }

        private static Dictionary<ShelfConnectionType, int> CountOnBoardPorts(BoundPlatformOSRow boundPlatform)
        {
            // Every enum value starts at zero so that lookups by any type find a key; only FC and
            // SAS are then filled in.
            var countsByPortType = GetValidPortTypes().ToDictionary(portType => portType, portType => 0);

            countsByPortType[ShelfConnectionType.FC] = GetFCPortCountWithDefault(boundPlatform.PlatformModelRow);
            countsByPortType[ShelfConnectionType.SAS] = GetSASPortCountWithDefault(boundPlatform.PlatformModelRow);
            return countsByPortType;
        }

        private static int GetFCPortCountWithDefault(PlatformModelRow platformModelRow)
        {
            // A null column counts as no on-board ports rather than failing when read.
            if (platformModelRow.IsFCPortCountNull())
            {
                return 0;
            }

            return platformModelRow.FCPortCount;
        }

        private static int GetSASPortCountWithDefault(PlatformModelRow platformModelRow)
        {
            if (platformModelRow.IsSASPortCountNull())
            {
                return 0;
            }

            return platformModelRow.SASPortCount;
        }

        private static IEnumerable<ShelfConnectionType> GetValidPortTypes()
        {
            return ((ShelfConnectionType[])Enum.GetValues(typeof(ShelfConnectionType))).Cast<ShelfConnectionType>();
        }

        public class PortCounts
        {
            public PortCounts(int portsOnBoard, int maxPortsInCards)
            {
                PortsOnBoard = portsOnBoard;
                MaxPortsInCards = maxPortsInCards;
            }
            public int PortsOnBoard { get; private set; }
            public int MaxPortsInCards { get; private set; }
            /// <summary>
            /// For example, 2 ports on board and 16 from cards give a total of 18.
            /// </summary>
            public int MaxPortsTotal { get { return PortsOnBoard + MaxPortsInCards; } }

            public override String ToString()
            {
                return string.Format("onBoard={0}, maxInCards={1}, max={2}", PortsOnBoard, MaxPortsInCards, MaxPortsTotal);
            }

            public override bool Equals(Object obj)
            {
                // If parameter is null return false.
                if (obj == null)
                {
                    return false;
                }
                var portCount = obj as PortCounts;
                if (portCount == null)
                {
                    return false;
                }

                // Only the two stored counts are compared, since the total follows from them.
                return this.PortsOnBoard == portCount.PortsOnBoard && this.MaxPortsInCards == portCount.MaxPortsInCards;
            }

            public override int GetHashCode()
            {
                // Shifting one hash left by three bits before the XOR keeps swapped pairs apart:
                // (1,2) gives 10 while (2,1) gives 17.
                return PortsOnBoard.GetHashCode() << 3 ^ MaxPortsInCards.GetHashCode();
            }
        }
    }
}

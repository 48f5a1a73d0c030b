/*
 * Flags a stack whose shelves report more than one network bandwidth. Each shelf is mapped to a
 * bandwidth through ParseShelfName, the values are deduplicated, and an error is added unless
 * exactly one value remains. An empty stack only gets a debug note.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StackedShelvesDoNotMixNetworkBandwidth : ValidatesSpecificProperty<Stack, INotifiableCollection<Shelf>>
    {
        public override string PropertyName
        {
            get
            {
                return "Shelves";
            }
        }

        protected override void ValidateProperty(INotifiableCollection<Shelf> shelves)
        {
            if (shelves.Count == 0)
            {
                Add.Debug("stack has no shelves; can't cross-check bandwidths");
                return;
            }

            List<int?> distinctBandWidths = GetDistinctBandWidths(shelves);
            // A shelf whose name does not parse yields null, and null counts as a value of its
            // own, so one such shelf beside parsed shelves gives two values and raises the error.
            if (distinctBandWidths.Count == 1)
                return;

            string message = string.Format("stack has mixed bandwidths", distinctBandWidths);
            Add.Error(message);
        }

        private List<int?> GetDistinctBandWidths(IEnumerable<Shelf> shelves)
        {
            return shelves.Select(GetShelfBandwidth).Distinct().ToList();
        }

        private int? GetShelfBandwidth(Shelf shelf)
        {
            var parsedShelfModel = new ParseShelfName(shelf);
            return parsedShelfModel.BandWidth;
        }
    }

    /// <summary>
    /// Reads fixed positions of a name such as "DS1234": the character at index 2 gives RackUnits
    /// 1, indexes 3-4 give DriveSlotCount 23, and the last character gives BandWidth 4.
    /// </summary>
    public class ParseShelfName
    {
        public readonly int? RackUnits;
        public readonly int? DriveSlotCount;
        public readonly int? BandWidth;

        public ParseShelfName(Shelf shelf) : this(shelf.ShelfModelIfKnown == null ? string.Empty : shelf.ShelfModelIfKnown.ShelfName)
        {
        }

        public ParseShelfName(string shelfName)
        {
            int _;
            // Only names that start with "DS" and whose next four characters parse as an integer
            // are read; any other name leaves all three fields null.
            if (!shelfName.StartsWith("DS") || shelfName.Length < 6 || !int.TryParse(shelfName.Substring(startIndex: 2, length: 4), result: out _))
            {
                // not an error here; this property is not able to validate the bandwidth of non-conforming shelf model names; thats okay.
                // there may be other validators that use this class that need to be able to deal with this
                return;
            }
            RackUnits = int.Parse(shelfName.Substring(startIndex: 2, length: 1));
            DriveSlotCount = int.Parse(shelfName.Substring(startIndex: 3, length: 2));
            BandWidth = int.Parse(shelfName.Substring(shelfName.Length - 1));
        }
    }
}

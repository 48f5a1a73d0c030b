/*
 * Wraps a ShelfRow and builds its display name once at construction from the shelf name and total
 * drive count.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using static GaldaLor.Synergy.Data.DM;

    /// <summary>
    ///     View class of a ShelfRow
    /// </summary>
    public class Shelf
    {
        public Shelf(ShelfRow shelfRow)
        {
            ShelfRow = shelfRow;

            this.strName = GetShelfDisplayName(ShelfRow);
        }

        public string Name
        {
            get
            {
                return this.strName;
            }
        }

        private string strName = string.Empty;

        public ShelfRow ShelfRow { get; set; }

        /// <summary>
        /// The count is formatted with no decimals after the label, so a shelf holding 24 drives
        /// shows its name followed by (Capacity:  24).
        /// </summary>
        private static string GetShelfDisplayName(ShelfRow shelf)
        {
            return string.Format("{0}  (Capacity:  {1:F0})", shelf.ShelfName, shelf.TotalDriveCount);
        }
    }
}

/*
 * Wraps an operating-system release row and fixes its display name at construction as the family
 * name and version separated by a space.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using static GaldaLor.Synergy.Data.DM;

    /// <summary>
    /// View of an Operating System
    /// </summary>
    public class OperatingSystem
    {
        public OperatingSystemReleaseRow OSRow { get; private set; }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        private string name = string.Empty;

        public OperatingSystem(OperatingSystemReleaseRow operatingSystemRow)
        {
            this.OSRow = operatingSystemRow;
            // Reading the family name here means the release row must have a family row when this
            // view is built.
            this.name = string.Format("{0} {1}", OSRow.OperatingSystemFamilyRow.Name, OSRow.Version);
        }
    }
}

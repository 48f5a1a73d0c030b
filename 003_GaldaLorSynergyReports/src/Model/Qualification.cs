/*
 * A named option with a check state, which Package clears when the package is marked sold.
 */
namespace GaldaLor.Synergy.Reports.Model
{
    public class Qualification
    {
        public string Name { get; set; }
        public bool IsChecked { get; set; }
    }
}

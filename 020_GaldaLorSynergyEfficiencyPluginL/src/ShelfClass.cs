/*
 * The shelf families the storage efficiency sizer lays pools out on (StorEffCompatibilityTracker
 * maps each to shelf names); Unspecified asks for no family.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public enum ShelfClass
    {
        Unspecified,
        MixedSAS,
        ESAS_ONLY,
        MSAS,
        MSATA,
        MSAS_48_DRIVE,
        MSAS_48_DRIVE_12G,
        MSAS_12G,
    }
}

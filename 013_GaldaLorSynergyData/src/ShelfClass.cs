/*
 * Shelf models that shelf names are parsed into, ignoring case.
 */
namespace GaldaLor.Synergy.Data
{
    public enum ShelfClass
    {
        /// <summary>
        /// Substituted when a name matches no model.
        /// </summary>
        Auto,
        DS14,
        DS4243,
        DS2246,
        DS4483,
        DS4486,
        DS4246,
        DS2126,
        DS12,
        DS20,
        DE1600,
        DE5600,
        DE6600,
    }
}

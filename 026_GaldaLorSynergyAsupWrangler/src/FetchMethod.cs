/*
 * Lists four fetch choices; NothingChosen comes first, so it is the enum's default value.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
    public enum FetchMethod
    {
        NothingChosen,
        SearchRepository,
        LoadFromFile,
        GenerateFromSystem
    }
}

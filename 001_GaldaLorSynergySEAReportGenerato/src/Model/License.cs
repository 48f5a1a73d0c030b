/*
 * One licence entry of a storage system: permanent (licensed), temporary (licensed until it
 * expires) or expired (temporary and not licensed).
 */
namespace GaldaLor.Synergy.SEA.Model
{
    public class License
    {
        public string Name { get; set; }
        public bool IsLicensed { get; set; }
        public bool IsTemporary { get; set; }
    }
}

/*
 * A minimal progress display that can be cleared, given text lines, and set to a min, value and
 * max.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
    public interface ISimplyDisplayProgress
    {
        void ClearDisplay();
        void AddLine(string line);
        void SetProgress(int min, int val, int max);
    }
}

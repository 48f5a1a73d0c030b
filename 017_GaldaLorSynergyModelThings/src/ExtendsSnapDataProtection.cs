/*
 * True when a SnapMirror runs from a volume to a qtree with the QSM type flag set.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public static class ExtendsSnapDataProtection
    {
        public static bool IsNonQtreeMapping(this SnapMirror s)
        {
            return s.Source is Volume && s.Destination is Qtree && s.Type.HasFlag(SnapMirror.SnapMirrorType.QSM);
        }
    }
}

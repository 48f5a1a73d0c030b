/*
 * Converts SnapLockType values to and from lowercase JSON strings.
 */
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Things.Json.Converters {

  public class SnapLockTypeConverter : EnumConverterBase<SnapLockType> {}
}

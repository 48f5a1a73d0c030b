/*
 * Reports a LUN offset that is set but not made purely of decimal digits; a null or empty offset
 * passes without any message.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class LunOffsetIsWellFormed : ValidatesSpecificProperty<Lun, string>
    {
        public override string PropertyName
        {
            get { return TheNameOf<Lun>.Offset; }
        }

        protected override void ValidateProperty(string offset)
        {
            if (offset != null && offset.Length > 0)
            {
                // \z anchors at the true end of the string, so a trailing newline also fails, as
                // do "-1" and "0x200".
                if (!Regex.IsMatch(offset, "^[0-9]+\\z"))
                {
                    Add.Error("lun offset can only be numbers.");
                }
            }

        }
    }
}

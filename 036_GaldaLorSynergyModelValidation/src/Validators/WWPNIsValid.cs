/*
 * Checks a port address against a pattern picked by the port type: colon-separated or plain hex
 * for Fibre Channel, a grouped hex form for SAS, and digits for SCSI. An empty address only warns.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class WWPNIsValid : ValidatesSpecificProperty<PhysicalBlockPort, string>
    {
        public override string PropertyName { get { return "Address"; } }

        protected override void ValidateProperty(string address)
        {
            if (string.IsNullOrEmpty(address))
            {
                Add.Warning("WWPN not specified");
                return;
            }

            Tuple<string, string> addrDescAndRegExp = GetAddressDescriptionAndRegularExpression();

            // The patterns have no anchors, so they are wrapped here so that the whole address
            // must match.
            if (!Regex.Match(address.Trim(), "^(?:" + addrDescAndRegExp.Item2 + ")$", RegexOptions.IgnoreCase).Success)
                Add.Error(string.Format("{0} not valid", addrDescAndRegExp.Item1));
        }

        /// <summary>
        /// Builds the expression p =&gt; p.Type against the Type property declared on PortBase, so
        /// GetValueAndAddTargets receives the property as an expression.
        /// </summary>
        private Tuple<string, string> GetAddressDescriptionAndRegularExpression()
        {
            //Read the port type
            var basePropAccessor = Expression.Parameter(typeof(PhysicalBlockPort), "p");
            var propAccessorExp = Expression.Lambda<Func<PhysicalBlockPort, PortType>>(
                Expression.Property(basePropAccessor, typeof(PortBase).GetProperty("Type")),
                basePropAccessor);
            PortType type = GetValueAndAddTargets(propAccessorExp);

            // Flags are tested in order, so a type carrying several flags takes the first match.
            if (type.HasFlag(PortType.FibreChannel))
                return Tuple.Create("WWNN", "([a-f0-9]{2}:){7}[a-f0-9]{2}|([a-f0-9]{16})"); // regex for WWNN address with colon separated or just hex string
            if (type.HasFlag(PortType.SerialAttachedSCSI))
                return Tuple.Create("WWN", "[a-fA-F0-9]:[a-fA-F0-9]{6}:[a-fA-F0-9]{7}:[a-fA-F0-9]{2}");
            if (type.HasFlag(PortType.SCSI))
                return Tuple.Create("SCSI address", "[0-9]+");

            // A type with none of the three flags throws, and ToString reaches this too through
            // the same call.
            throw new NotImplementedException(type.ToString());
        }

        public override string ToString()
        {
            return string.Format("{0} is valid", GetAddressDescriptionAndRegularExpression().Item1);
        }
    }
}

/*
 * Attaches one fixed audit signature string to a class, at most once and not inherited by
 * subclasses; Signature returns it and ToString prefixes it with "FieldAuditSignature:".
 */
using System;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    [AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class FieldAuditSignatureAttribute : Attribute
    {
        private readonly string signature;

        public FieldAuditSignatureAttribute (string signature)
        {
            this.signature = signature;
        }

        public string Signature {
            get { return signature; }
        }

        public override string ToString ()
        {
            return string.Format ("FieldAuditSignature:{0}", signature);
        }
    }
}

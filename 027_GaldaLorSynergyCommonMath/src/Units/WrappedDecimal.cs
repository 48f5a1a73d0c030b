using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
    [Serializable]
    public class WrappedDecimal
    {
        public decimal Value { get; set; }

        public WrappedDecimal() : this(0) { }

        public WrappedDecimal(decimal value)
            : base()
        {
            Value = value;
        }

        public static explicit operator decimal(WrappedDecimal victim)
        {
            return victim.Value;
        }

        public override string ToString()
        {
            // No separator is added, so a GiB of 5 prints as 5GiB.
            return String.Format("{0}{1}", Value, this.GetType().Name);
        }
        /// <summary>
        /// Equality needs the same runtime type, so 1 GB never equals a TB holding 0.001. Decimal
        /// equality ignores trailing zeros, so 1.0 equals 1.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as WrappedDecimal;
            if (other != null && other.GetType().Equals(this.GetType()))
            {
                return other.Value.Equals(this.Value);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}

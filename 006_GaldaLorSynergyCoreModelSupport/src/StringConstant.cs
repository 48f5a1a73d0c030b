/*
 * Pairs a string value with a description of it. Both are fixed at construction, and ToString
 * returns only the value, so the object prints as its plain text.
 */
namespace GaldaLor.Synergy.Core.ModelSupport
{
    public class StringConstant
    {
        private readonly string constantValue;
        private readonly string description;

        public StringConstant(string constantValue, string description)
        {
            this.constantValue = constantValue;
            this.description = description;
        }

        public string ConstantValue
        {
            get { return constantValue; }
        }

        public string Description
        {
            get { return description; }
        }

        public override string ToString()
        {
            return constantValue;
        }
    }
}

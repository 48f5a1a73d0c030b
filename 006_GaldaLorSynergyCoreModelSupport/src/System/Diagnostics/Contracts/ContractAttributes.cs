/*
 * Declares marker attributes for the Code Contracts tools; they hold no state and their
 * constructors keep no arguments, so only where they are applied matters.
 */
namespace System.Diagnostics.Contracts {

    /// <summary>
    /// Because each class is Conditional on CONTRACTS_FULL, a use of it is emitted only when the
    /// using code defines that symbol.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [Conditional("CONTRACTS_FULL")]
    internal sealed class ContractAbbreviatorAttribute : Attribute {

        public ContractAbbreviatorAttribute() {}
    
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    [Conditional("CONTRACTS_FULL")]
    internal sealed class ContractArgumentValidatorAttribute : Attribute {

        public ContractArgumentValidatorAttribute() {}
    
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)] 
    [Conditional("CONTRACTS_FULL")]
    internal sealed class ContractOptionAttribute : Attribute {

        public ContractOptionAttribute(string category, string setting, bool toggle) { }
        
        public ContractOptionAttribute(string category, string setting, string value) { }
    }
    
}

using System;
using System.Linq;
using System.Runtime.Serialization;

namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// Standard exception of the SynergyModel library.  Is the exception that will be thrown for expected error cases.
    /// Inner exceptions should be checked as the exception filters up from the depths.
    /// </summary>
    [Serializable()]
    public class PortableModelException : Exception
    {
        /// <summary>
        /// Callers can catch this type to tell expected failures apart from other exceptions.
        /// </summary>
        public PortableModelException() : base() { }
        public PortableModelException(string message) : base(message) { }
        public PortableModelException(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// The message is built with string.Format, which throws a FormatException if the
        /// placeholders need more arguments than are given. A call with one string argument binds
        /// to the message overload, not this one.
        /// </summary>
        public PortableModelException(string format, params object[] args) : base(string.Format(format, args)) { }

        // A constructor is needed for serialization when an
        // exception propagates from a remoting server to the client. 
        protected PortableModelException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    // Sometimes sanity check code runs after an exception is caught, which results in other exceptions in the stack.
    // This is so we can catch the sanity check failure explicitly when needed.
    // Since this inherits PortableModelException, any expected(caught) exceptions should be checked to see if it is of this type.
    [Serializable()]
    public class PortableModelSanityCheckFailure : PortableModelException
    {
        public PortableModelSanityCheckFailure() : base() { }
        public PortableModelSanityCheckFailure(string message) : base(message) { }
        public PortableModelSanityCheckFailure(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// This formats the message the same way as the base and has the same FormatException risk.
        /// </summary>
        public PortableModelSanityCheckFailure(string format, params object[] args) : base(String.Format(format, args)) { }

        // A constructor is needed for serialization when an
        // exception propagates from a remoting server to the client. 
        protected PortableModelSanityCheckFailure(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}

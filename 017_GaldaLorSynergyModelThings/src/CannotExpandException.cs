using System;

namespace GaldaLor.Synergy.Model.Things
{

    /// <summary>
    /// Thrown when expanding fails.
    /// </summary>
    public class CannotExpandException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CannotExpandException()
        {
        }

        /// <summary>
        /// Constructor overload.
        /// </summary>
        public CannotExpandException(string message) : base(message)
        {
        }
    }
}

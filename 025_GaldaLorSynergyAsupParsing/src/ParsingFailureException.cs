using System;
using System.Runtime.Serialization;


namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// exception thrown when something (can reasonably) go wrong
    /// during parsing.  
    /// </summary>
    [Serializable]
    public class ParsingFailureException : ParsingException
    {
        #region Exception idioms
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"> Description of the exception. </param>
        public ParsingFailureException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message"> Description of the exception. </param>
        /// <param name="inner"> Inner exception. </param>
        public ParsingFailureException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="info"> info. </param>
        /// <param name="context"> context. </param>
        protected ParsingFailureException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }   // ParsingFailureException class
}   // Synergy.ASUP.Parsing namespace

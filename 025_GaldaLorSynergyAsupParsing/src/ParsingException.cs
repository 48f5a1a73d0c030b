/*
 * Exception types for parsing: an abstract serializable base that adds a settable ShortMessage to
 * the usual message and inner exception, and a concrete refusal type that only passes its
 * arguments to the base.
 */
using System;
using System.Runtime.Serialization;

namespace GaldaLor.Synergy.Asup.Parsing
{
    [Serializable]
    public abstract class ParsingException : Exception
    {
        public ParsingException() { }
        public ParsingException(string message) : base(message) { }
        public ParsingException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Used when a serialized instance is rebuilt; it passes info and context to Exception.
        /// </summary>
        protected ParsingException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }

        public string ShortMessage { get; set; }
    }

    public class ParsingRefusalException : ParsingException
    {
        public ParsingRefusalException() { }
        public ParsingRefusalException(string message) : base(message) { }
        public ParsingRefusalException(string message, Exception inner) : base(message, inner) { }
        protected ParsingRefusalException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }
    }
}

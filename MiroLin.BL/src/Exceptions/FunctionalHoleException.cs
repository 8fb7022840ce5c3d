/*
 * Defines a serializable exception with no members of its own, offering the usual constructors so
 * it can be thrown with or without a message and inner cause.
 */
using System;
using System.Runtime.Serialization;

namespace MiroLin.BL.Exceptions
{
    [Serializable]
    public class FunctionalHoleException : Exception
    {
        public FunctionalHoleException()
        {

        }

        public FunctionalHoleException(string message)
            : base(message)
        {

        }

        public FunctionalHoleException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Used by runtime deserialization; it only forwards to the base, so only Exception's own
        /// state is restored.
        /// </summary>
        protected FunctionalHoleException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        {
        }
    }
}

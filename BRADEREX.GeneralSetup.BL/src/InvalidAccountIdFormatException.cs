/*
 * Signals that an account identifier failed a format check, carrying its identifier type, the
 * start and length of the offending characters, and the name of the property that held it.
 */
using MiroLin.BL.Validation.CustomValidation.IBAN;
using System;
using System.Runtime.Serialization;

namespace BRADEREX.GeneralSetup.BL
{
    [Serializable]
    public class InvalidAccountIdFormatException : Exception
    {
        public AccountIDType IdType { get; }
        public int ErrorPosition { get; }
        /// <summary>
        /// Number of offending characters, counted from ErrorPosition.
        /// </summary>
        public int ErrorLength { get; }
        public string PropertyName { get; }

        private InvalidAccountIdFormatException() { }
        /// <summary>
        /// No message is passed to the base class, so Message keeps the default Exception text and
        /// the details exist only in these properties.
        /// </summary>
        public InvalidAccountIdFormatException(AccountIDType idType, int errorPosition, int errorLength, string propertyName)
        {
            this.IdType = idType;
            this.ErrorPosition = errorPosition;
            this.ErrorLength = errorLength;
            this.PropertyName = propertyName;
        }
        public InvalidAccountIdFormatException(string message) : base(message)
        {
        }

        public InvalidAccountIdFormatException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected InvalidAccountIdFormatException(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
        {
        }
    }
}

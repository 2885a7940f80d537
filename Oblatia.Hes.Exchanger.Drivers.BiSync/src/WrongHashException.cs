/*
 * Declares a serializable exception type that adds no members to Exception, offering the usual
 * constructors for a message, a wrapped cause and deserialization.
 */
using System;

namespace Oblatia.Hes.Exchanger.Drivers.BiSync.CeaProtocol
{
    [Serializable]
    public class WrongHashException : Exception
    {
        public WrongHashException() { }
        public WrongHashException(string message) : base(message) { }
        public WrongHashException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Binary serialization calls this constructor to rebuild the exception from stored data.
        /// </summary>
        protected WrongHashException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}

/*
 * Defines an exception type that adds no members of its own and carries only a message and an
 * optional inner exception.
 */
using System;

namespace Oblatia.Hes.Exchanger.Core.Exceptions
{
    public class BusyCommLineException : Exception
    {
        public BusyCommLineException(string message) : base(message) { }
        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public BusyCommLineException(string message, Exception innerException) : base(message, innerException) { }
    }
}

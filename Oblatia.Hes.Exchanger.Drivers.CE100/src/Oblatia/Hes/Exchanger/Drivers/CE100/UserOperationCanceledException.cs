/*
 * Exception type for a canceled operation, built through the base Exception constructors for no
 * message, a message, or a message with a wrapped cause.
 */
using System;
using System.Threading;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    [Serializable]
    class UserOperationCanceledException : Exception
    {
        private string reason;
        private CancellationToken userToken;

        public UserOperationCanceledException()
        {
        }

        public UserOperationCanceledException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passes the underlying exception to the base class as InnerException.
        /// </summary>
        public UserOperationCanceledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}

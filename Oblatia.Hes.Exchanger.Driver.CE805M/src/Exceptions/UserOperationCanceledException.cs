/*
 * Cancellation exception raised with a message and the user's cancellation token, which is passed
 * to OperationCanceledException.
 */
using System;
using System.Threading;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions
{
    public class UserOperationCanceledException : OperationCanceledException
    {
        public UserOperationCanceledException(string message, CancellationToken userToken) : base(message, userToken)
        {
        }
    }
}

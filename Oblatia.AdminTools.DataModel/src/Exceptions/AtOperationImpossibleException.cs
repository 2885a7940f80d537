/*
 * Exception whose only constructor takes a reason string and uses it as the message.
 */
using System;

namespace Oblatia.AdminTools.DataModel.Exceptions;

public class AtOperationImpossibleException : Exception
{
    public AtOperationImpossibleException(string reason) : base(reason)
    {
    }
}

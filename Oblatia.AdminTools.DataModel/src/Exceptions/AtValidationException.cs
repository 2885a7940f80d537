/*
 * Exception whose message and inner exception are both optional and are passed straight to the
 * base Exception.
 */
using System;

namespace Oblatia.AdminTools.DataModel.Exceptions;
 
public class AtValidationException : Exception
{
    public AtValidationException(
        string? message = null,
        Exception? innerException = null)
        : base(message, innerException)
    {
    }
}

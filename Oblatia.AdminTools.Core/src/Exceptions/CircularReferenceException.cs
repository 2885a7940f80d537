/*
 * An InvalidOperationException subtype whose only constructor passes the caller's message straight
 * to the base.
 */
using System;

namespace Oblatia.AdminTools.Core.Exceptions;

public class CircularReferenceException : InvalidOperationException
{
    public CircularReferenceException(string message) : base(message)
    {
        
    }
}

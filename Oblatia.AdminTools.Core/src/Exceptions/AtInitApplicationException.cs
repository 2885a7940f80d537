/*
 * An AtException raised with Error message type, a fixed English message about application
 * initialization, and an optional inner exception that defaults to null.
 */
using System;

namespace Oblatia.AdminTools.Core.Exceptions;

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.DataModel.Exceptions;

/// <summary>
/// Исключение инициализации (для обработчика исключений)
/// </summary>
public class AtInitApplicationException : AtException
{
    public AtInitApplicationException(Exception innerException = null) : base(MessageType.Error,
        "Exception during application initialization", innerException)
    {
    }
}

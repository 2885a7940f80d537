/*
 * Wraps an exception in an IAtEvent and exposes it through the Exeption property.
 */
using System;

namespace Oblatia.AdminTools.Core.Events;

using Oblatia.AdminTools.DataModel;

public class AtCoreException(Exception ex) : IAtEvent
{
    public Exception Exeption { get; } = ex;
}

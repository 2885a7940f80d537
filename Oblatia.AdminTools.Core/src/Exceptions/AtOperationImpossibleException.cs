/*
 * An exception whose message is exactly the reason string passed to the constructor.
 */
using System;

namespace Oblatia.AdminTools.Core.Exceptions;

public class AtOperationImpossibleException(string reason) : Exception(reason)
{
}

using System;

namespace Oblatia.Hes.Exchanger.Drivers.Common;

public static class ThrowHelper
{
    /// <summary>
    /// Throws the exception made by the factory when the condition holds; the factory runs only then.
    /// </summary>
    public static void If(bool condition, Func<Exception> exceptionFactory)
    {
        if (condition)
            throw exceptionFactory();
    }
}

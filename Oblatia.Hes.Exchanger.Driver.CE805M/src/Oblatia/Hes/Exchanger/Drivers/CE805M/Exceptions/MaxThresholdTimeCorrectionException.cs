/*
 * An assembly-internal exception type that adds no fields of its own and forwards each constructor
 * to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Exceptions;

[Serializable]
internal class MaxThresholdTimeCorrectionException : Exception
{
    public MaxThresholdTimeCorrectionException() { }

    public MaxThresholdTimeCorrectionException(string message)
        : base(message) { }

    public MaxThresholdTimeCorrectionException(string message, Exception innerException)
        : base(message, innerException) { }

    /// <summary>
    /// Serialization constructor; base restores the message and inner exception from info when the
    /// exception is deserialized.
    /// </summary>
    protected MaxThresholdTimeCorrectionException(
        SerializationInfo info,
        StreamingContext context
    )
        : base(info, context) { }
}

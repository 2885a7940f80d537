/*
 * An internal exception type built the same way as MaxThresholdTimeCorrectionException, holding
 * nothing beyond Exception's own state; each constructor passes its arguments up.
 */
using System;
using System.Runtime.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Exceptions;

[Serializable]
internal class MinThresholdTimeCorrectionException : Exception
{
    public MinThresholdTimeCorrectionException() { }

    public MinThresholdTimeCorrectionException(string message)
        : base(message) { }

    public MinThresholdTimeCorrectionException(string message, Exception innerException)
        : base(message, innerException) { }

    /// <summary>
    /// The runtime calls this when deserializing; info supplies the stored message and inner
    /// exception.
    /// </summary>
    protected MinThresholdTimeCorrectionException(
        SerializationInfo info,
        StreamingContext context
    )
        : base(info, context) { }
}

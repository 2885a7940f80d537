namespace Oblatia.Hes.Exchanger.Core.Exceptions
{
    /// <summary>
    /// Kind of an <see cref="UnsupportedDataException"/>; None when the thrower does not say.
    /// </summary>
    public enum ExeptionType
    {
        None = 0,
        /// <summary>The object is not in the device map (obsolete for this device).</summary>
        Obsolete,
        /// <summary>A gap in what the device offers rather than a failed exchange.</summary>
        Soft,
        /// <summary>The error is to be discarded: the value is shown as not supported.</summary>
        DiscardError,
        NotSupported,
        OperationNotSupportByDeviceFw
    }
}

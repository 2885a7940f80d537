namespace Oblatia.Hes.Exchanger.Drivers.CE901.Errors
{
    using System;

    /// <summary>
    /// Exception is thrown when a device response fails validation.
    /// </summary>
    public class ResponseValidationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResponseValidationException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        public ResponseValidationException(string message) : base(message)
        {
        }
    }
}

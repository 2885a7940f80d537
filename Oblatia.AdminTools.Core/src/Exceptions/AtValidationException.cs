namespace Oblatia.AdminTools.Core.Exceptions
{
    /// <summary>
    /// Failed validation exception.
    /// <br/>
    /// Throws when <c>Result.ValidateErrors</c> is not null.
    /// </summary>
    public class AtValidationException : Exception
    {
        /// <summary>
        /// Failed validation exception.
        /// <br/>
        /// Throws when <c>Result.ValidateErrors</c> is not null.
        /// </summary>
        public AtValidationException(string? message = null, Exception? innerException = null) : base(message, innerException) { }
    }
}

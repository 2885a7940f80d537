namespace Oblatia.Hes.Exchanger.Core.Exceptions
{
    /// <summary>
    /// The device or its map does not hold the requested data, or the data it returned cannot be
    /// used. CanContinueExecute tells whether the exchange may go on with the next object (true
    /// unless the thrower says otherwise); ExeptionType says what kind of gap it is. isLogged,
    /// isActual and isCritical are accepted for the driver generations that pass them; no reader
    /// of this exception looks at them.
    /// </summary>
    public class UnsupportedDataException : Exception
    {
        public UnsupportedDataException(string message, bool canContinueExecute = true, Exception? innerException = null,
            bool isLogged = false, bool isActual = false, bool isCritical = false) : base(message, innerException)
        {
            CanContinueExecute = canContinueExecute;
        }

        public bool CanContinueExecute { get; }

        public ExeptionType ExeptionType { get; set; }
    }
}

/*
 * Four outcome codes. Every other name is an alias, so ERR_COMPORT_OPEN equals SessionClosed and
 * Error equals Other.
 */
namespace Oblatia.AdminTools.DataModel
{
    public enum ResultCode
    {
        /// <summary>
        /// Value 0, so a default ResultCode is Ok.
        /// </summary>
        Ok,
        SessionClosed,
        OperationCancelled,
        Other,
        // Names callers use for the members above.
        Success = Ok, OK = Ok, ErrSuccess = Ok, ERR_NOERR = Ok, Succsses = Ok,
        ERR_COMPORT_OPEN = SessionClosed, ErrSessionCloseStatus = SessionClosed, AE_NODEVICE = SessionClosed,
        Error = Other, CriticalError = Other, InternalError = Other, Failure = Other, ERR_OTHER = Other,
        ERR_DEVEXCEPT = Other
    }
}

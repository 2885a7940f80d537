/*
 * Reduces a reflection-wrapped exception to a log message key. Only an inner DLMS exception
 * response carrying DecipheringError yields a key; any other service error, and any other inner
 * exception type, yields an empty string.
 */
using System.Reflection;
using Gurux.DLMS;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Exceptions
{
    internal static class TargetInvocationExceptionParser
    {
        internal static string Parse(TargetInvocationException ex)
        {
            if (ex.InnerException is GXDLMSExceptionResponse exResponse)
            {
                // The listed errors and the default case all fall through to the empty-string
                // return.
                switch (exResponse?.ExceptionServiceError)
                {
                    case Gurux.DLMS.Enums.ExceptionServiceError.OperationNotPossible:
                    case Gurux.DLMS.Enums.ExceptionServiceError.ServiceNotSupported:
                    case Gurux.DLMS.Enums.ExceptionServiceError.OtherReason:
                    case Gurux.DLMS.Enums.ExceptionServiceError.PduTooLong:
                    case Gurux.DLMS.Enums.ExceptionServiceError.InvocationCounterError:
                        break;
                    case Gurux.DLMS.Enums.ExceptionServiceError.DecipheringError:
                        return "Log_ExceptionServiceError.DecipheringError";
                    default:
                        break;
                }
            }
            // Empty string is the result whenever no specific message key applies.
            return string.Empty;
        }
    }
}

using System;
using Gurux.DLMS;
using Oblatia.Hes.Exchanger.Core;
using Oblatia.Cloud.Primitives;

namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.Exceptions
{
    /// <summary>
    /// Исключение, генерируемое класса DLMS.
    /// </summary>
    public class DlmsException : Exception
    {
        // Сообщение об ошибке
        public readonly string Message;
        // Код ошибки, согласно описанию стекла DLMS
        public readonly short ErrorCode;

        public DlmsException()
        {
        }

        public DlmsException(string message)
            : base(message)
        {
            Message = message;
        }

        public DlmsException(string message, Exception inner)
            : base(message, inner)
        {
            Message = message;
        }

        /// <summary>
        /// Only this constructor sets ErrorCode; with the other constructors it keeps its default,
        /// zero.
        /// </summary>
        public DlmsException(string message, short errorCode)
            : base(message)
        {
            Message = message;
            ErrorCode = errorCode;
        }
    }
}

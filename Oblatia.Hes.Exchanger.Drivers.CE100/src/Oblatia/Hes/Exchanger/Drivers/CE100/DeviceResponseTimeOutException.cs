using System;

namespace Oblatia.Hes.Exchanger.Drivers.CE100
{
    /// <summary>
    /// Триггер перехода соединения к следующему НП по таймауту
    /// </summary>
    [Serializable]
    class DeviceResponseTimeOutException : Exception
    {
        public DeviceResponseTimeOutException()
        { }

        public DeviceResponseTimeOutException(string message) : base(message)
        { }

        /// <summary>
        /// Keeps the lower-level failure as InnerException, so the cause behind the timeout is not
        /// lost.
        /// </summary>
        public DeviceResponseTimeOutException(string message, Exception innerException) : base(message, innerException)
        { }
    }
}

/*
 * Timeout exception that also carries the device response timeout value, stored in the
 * DeviceResponseTimeOut property.
 */
using System;

namespace Oblatia.Hes.Exchanger.Driver.CE805M.Exceptions
{
    public class DeviceResponseTimeOutException : TimeoutException
    {
        public uint DeviceResponseTimeOut { get; protected set; }
        public DeviceResponseTimeOutException(uint deviceResponseTimeOut, string message) : base(message) => DeviceResponseTimeOut = deviceResponseTimeOut;
    }
}

/*
 * Character and numeric constants for the driver: ASCII framing and acknowledgement control
 * characters, a buffer size and a cancellation delay.
 */
namespace Oblatia.Hes.Exchanger.Drivers.CE901.Constants
{
    internal static class LibraryConstants
    {
        internal const char SOH = '\x01';
        internal const char STX = '\x02';
        internal const char ETX = '\x03';
        internal const char ACK = '\x06';
        internal const char NAK = '\x15';
        internal const int BUFFER_SIZE = 256;
        internal const int CancellationDelay = 1000;
    }
}

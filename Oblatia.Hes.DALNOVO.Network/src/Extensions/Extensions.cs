/*
 * Classifies socket error codes as connection resets or aborts, counting ConnectionAborted as a
 * reset only on Windows and InvalidArgument as an abort only on other systems.
 */
using System.Net.Sockets;

namespace Oblatia.Hes.DALNOVO.Network.Extensions;

internal static class Extensions
{
    public static bool IsConnectionResetError(this SocketError errorCode)
    {
        return errorCode is SocketError.ConnectionReset or SocketError.Shutdown ||
               errorCode is SocketError.ConnectionAborted && OperatingSystem.IsWindows();
    }

    public static bool IsConnectionAbortError(this SocketError errorCode)
    {
        return errorCode is SocketError.OperationAborted or SocketError.Interrupted ||
               errorCode is SocketError.InvalidArgument && !OperatingSystem.IsWindows();
    }
}

/*
 * Turns an exception into text for the user: cancellation and socket errors get localized strings,
 * with socket errors looked up by their error name. It returns true only when localized text was
 * found; otherwise it hands back the exception's own message.
 */
using System;
using System.Net.Sockets;

namespace Oblatia.Hes.Exchanger.Drivers.TCP;

public static class ExceptionHelper
{
    public static bool TryGetText(Exception ex, out string message)
    {
        if (ex is OperationCanceledException)
        {
            message = Global.StringLocalizer["Canceled"];
            return true;
        }

        if (ex is SocketException socketException)
        {
            var key = "System.Net.Sockets.SocketError." + Enum.GetName(socketException.SocketErrorCode);
            message = Global.StringLocalizer[key];
            return message != key;
        }

        message = ex.Message;
        return false;
    }
}

using Oblatia.AdminTools.DataModel.Common.UILib;

namespace Oblatia.AdminTools.Libs.CE805M.Helpers;

/// <summary>
/// Обертка для асинх. вызовов с выключенной проверкой закрытия сессии
/// </summary>
public static class SessionWrapper
{
    /// <summary>
    /// Обертка для асинх. вызовов с выключенной проверкой закрытия сессии
    /// </summary>
    /// <param name="session">Сессия, которую нужно перевести в режим ожидания</param>
    /// <param name="operation">Асинхронная операция</param>
    /// <param name="ct">Токен отмены</param>
    public static async Task CallWithSuspendSessionClose(this IDeviceSession session, 
                                                        Func<CancellationToken, Task> operation, 
                                                        CancellationToken ct)
    {
        // Keeps the session from being judged disconnected while a long operation runs without
        // regular traffic.
        session.SuspendDisconnectionCheck();
        try
        {
            // The caller's token is passed through unchanged; cancelling ends the operation but
            // the check is still restored.
            await operation(ct);
        }
        finally
        {
            // Runs even when the operation throws or is cancelled, so the check is never left
            // suspended.
            session.RestoreDisconnectionCheck();
        }
    }
}

namespace Oblatia.Hes.DALNOVO.Network;

public enum ConnectionState
{
    /// <summary>
    /// Статус неопределен (пусто)
    /// </summary>
    None = 0x00,
    Online = 0x01,
    Idle = 0x02,
    Busy = 0x03,
    /// <summary>
    /// Offline sits at 0xFF, leaving the values between 0x03 and 0xFF free for further states.
    /// </summary>
    Offline = 0xFF
}

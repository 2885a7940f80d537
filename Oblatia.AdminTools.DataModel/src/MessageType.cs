namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// типы записи в лог
/// </summary>
public enum MessageType
{
    /// <summary>
    /// нет записи в лог
    /// </summary>
    none = 0,
    /// <summary>
    /// Информация
    /// </summary>
    Information,
    /// <summary>
    /// Предупреждение
    /// </summary>
    Warning,
    /// <summary>
    /// Плохо
    /// </summary>
    Error,

    /// <summary>
    /// N equals 4, one past the last real level, Error.
    /// </summary>
    N,
    // Names callers use for the members above.
    Warn = Warning
}

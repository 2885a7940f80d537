namespace Oblatia.Hes.Exchanger.Drivers.DeviceDlmsCore.STO;

/// <summary>
/// Реакция на события
/// </summary>
internal enum EventsReaction : uint
{
    /// <summary>
    /// Включено
    /// </summary>
    On = 0x00000000,
    /// <summary>
    /// Выключено
    /// </summary>
    Off = 0x80000000
}

namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Режим работы сигнального реле. Values are the positions of the mode list on the relay page
/// (discrete output, telemetry, by events). The constant-mode name is spelled with a Cyrillic С.
/// </summary>
public enum RelaySignalOperation_Mode
{
    Control = 0,
    Telemetry = 1,
    Automatic = 2,
    NotSpecified = 3,
    Mode1 = Control,
    Mode3 = Automatic,
    Сonstant = Control,
    Random = Automatic,
}

namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Реле модели устройства, by the names of their state symbols.
/// </summary>
public enum RelaySignal
{
    LOADRELAY1 = 0,
    SIGNALRELAY1 = 1,
    SIGNALRELAY2 = 2,
    SIGNALRELAY3 = 3,
    SIGNALRELAY4 = 4,
}

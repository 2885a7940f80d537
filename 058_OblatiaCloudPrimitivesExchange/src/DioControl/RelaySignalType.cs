namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Сигнальное реле. Numbers match RelayType; the pages parse relay names such as "SIGNAL1"
/// ignoring case, the device names the relay by the first name.
/// </summary>
public enum RelaySignalType
{
    SIGNALRELAY1 = 1,
    SIGNALRELAY2 = 2,
    SIGNALRELAY3 = 3,
    SIGNALRELAY4 = 4,
    SignalRelay1 = SIGNALRELAY1,
    SignalRelay2 = SIGNALRELAY2,
    SignalRelay3 = SIGNALRELAY3,
    SignalRelay4 = SIGNALRELAY4,
    Signal1 = SIGNALRELAY1,
    Signal2 = SIGNALRELAY2,
    Signal3 = SIGNALRELAY3,
    Signal4 = SIGNALRELAY4,
}

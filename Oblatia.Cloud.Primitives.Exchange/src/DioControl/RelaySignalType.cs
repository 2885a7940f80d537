namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Сигнальное реле. The number is the relay's bit in the contacts state (bit 0: relay 1); the pages parse relay names such as "SIGNAL1"
/// ignoring case, the device names the relay by the first name.
/// </summary>
public enum RelaySignalType
{
    SIGNALRELAY1 = 0,
    SIGNALRELAY2 = 1,
    SIGNALRELAY3 = 2,
    SIGNALRELAY4 = 3,
    SignalRelay1 = SIGNALRELAY1,
    SignalRelay2 = SIGNALRELAY2,
    SignalRelay3 = SIGNALRELAY3,
    SignalRelay4 = SIGNALRELAY4,
    Signal1 = SIGNALRELAY1,
    Signal2 = SIGNALRELAY2,
    Signal3 = SIGNALRELAY3,
    Signal4 = SIGNALRELAY4,
}

namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Реле устройства. The first name of each value is the relay name in the device state symbols
/// (ST_DIO_{RELAY}_..., METHOD_RESET_ARBITRATOR_{RELAY}); ToString returns it for every alias.
/// </summary>
public enum RelayType
{
    LOADRELAY1 = 0,
    SIGNALRELAY1 = 1,
    SIGNALRELAY2 = 2,
    SIGNALRELAY3 = 3,
    SIGNALRELAY4 = 4,
    LoadRelay = LOADRELAY1,
    Load = LOADRELAY1,
    NotConnected = LOADRELAY1,
    SERVICE = LOADRELAY1,
    SupplyCutOff = LOADRELAY1,
    Signal1 = SIGNALRELAY1,
    Telemetry_1 = SIGNALRELAY1,
    Signal2 = SIGNALRELAY2,
    SIGNAL_RELAY2 = SIGNALRELAY2,
    Telemetry_2 = SIGNALRELAY2,
    Signal3 = SIGNALRELAY3,
    SIGNAL_RELAY3 = SIGNALRELAY3,
    Telemetry_3 = SIGNALRELAY3,
    Signal4 = SIGNALRELAY4,
}

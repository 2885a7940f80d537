namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Режим управления реле (DLMS disconnect control mode). Values are the positions in the mode list
/// of the relay page; the SMP-M names share the numbers 1..6 of the SMP-M relay load modes.
/// </summary>
public enum DioControlMode
{
    None = 0,
    Mode1 = 1,
    Mode2 = 2,
    Mode3 = 3,
    Mode4 = 4,
    Mode5 = 5,
    Mode6 = 6,
    Mode129 = 7,
    Mode130 = 8,
    Mode131 = 9,
    Mode132 = 10,
    Mode133 = 11,
    Mode134 = 12,
    ModeA = 13,
    defaultRelayWorkMode = Mode1,
    setRelayOpenState = Mode2,
    setRelayCloseState = Mode3,
    setDefaultRelayWorkMode = Mode4,
    switchOn = Mode5,
    switchOff = Mode6,
}

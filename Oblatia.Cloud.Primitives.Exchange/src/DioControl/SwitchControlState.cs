namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Состояние управления реле; the names match the DLMS disconnect control states.
/// </summary>
public enum SwitchControlState
{
    Disconnected = 0,
    Connected = 1,
    ReadyForReconnection = 2,
}

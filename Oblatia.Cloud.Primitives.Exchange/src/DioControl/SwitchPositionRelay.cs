namespace Oblatia.Cloud.Primitives.Exchange.DioControl;

/// <summary>
/// Положение аппаратного переключателя реле: 0 auto (the switch is off and the relay is
/// controlled), 1 always closed, 2 always open; the pages show them in this order.
/// </summary>
public enum SwitchPositionRelay
{
    Unknown = 0,
    Close = 1,
    Open = 2,
    SwiRelOff = Unknown,
}

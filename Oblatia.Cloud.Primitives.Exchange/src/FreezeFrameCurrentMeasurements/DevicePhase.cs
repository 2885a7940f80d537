namespace Oblatia.Cloud.Primitives.Exchange.FreezeFrameCurrentMeasurements;

/// <summary>
/// Применимость параметра стоп-кадра, the binary digits of its description: 1 single-phase meters,
/// 2 three-phase meters, 4 CE401.
/// </summary>
[Flags]
public enum DevicePhase
{
    OnlyP1 = 1,
    OnlyP2 = 2,
    OnlyPnx = 4,
}

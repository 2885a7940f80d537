namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Учёт активной энергии при отключённой нагрузке: the value 0 or 1 of its bit in TwoElementMeteringSettings. No caller names a value.
/// </summary>
public enum ActiveEnergyMeteringWithloadDisconnected : byte
{
}

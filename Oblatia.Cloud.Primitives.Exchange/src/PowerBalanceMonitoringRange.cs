namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Диапазон контроля баланса мощности: the value 0 or 1 of its bit in TwoElementMeteringSettings. No caller names a value.
/// </summary>
public enum PowerBalanceMonitoringRange : byte
{
}

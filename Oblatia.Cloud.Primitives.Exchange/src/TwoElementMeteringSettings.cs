namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Настройки двухэлементного учёта: the value is the bit position in ST_TWO_ELEMENT_ACCOUNTING_SETTINGS.
/// </summary>
public enum TwoElementMeteringSettings : byte
{
    PowerBalanceMonitoringRange = 0,
    PowerImbalanceMetering = 1,
    PowerBalanceMonitoring = 2,
    ActiveEnergyMeteringWithloadDisconnected = 4,
}

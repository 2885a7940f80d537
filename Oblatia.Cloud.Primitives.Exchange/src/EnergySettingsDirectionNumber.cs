namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Число направлений учёта: 0 one direction, 1 two directions (bit 1 of ST_ENERGY_SETTINGS).
/// No caller names a value.
/// </summary>
public enum EnergySettingsDirectionNumber
{
}

namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Источник синхронизации часов (DLMS clock base 0..5). The pages key their items by the first
/// names; the driver maps the DLMS clock base to the second names, which share the values.
/// </summary>
public enum ClockSettingsSource
{
    NotDefined = 0,
    Internal = 1,
    FromPowerSupply50Hz = 2,
    FromPowerSupply60Hz = 3,
    SystemGnss = 4,
    FromRadioTimeSignals = 5,
    None = NotDefined,
    Crystal = Internal,
    Frequency50 = FromPowerSupply50Hz,
    Frequency60 = FromPowerSupply60Hz,
    Gps = SystemGnss,
    Radio = FromRadioTimeSignals,
}

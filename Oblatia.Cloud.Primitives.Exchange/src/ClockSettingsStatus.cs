namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Статус часов (DLMS clock status bits). The pages key their items by the first names; the driver
/// maps the DLMS clock status to the second names, which share the values.
/// </summary>
public enum ClockSettingsStatus
{
    Ok = 0,
    InvalidValue = 1,
    DoubtfulValue = 2,
    FromBackupDataSource = 4,
    InvalidClockStatus = 8,
    DaylightSavingTimeEnabled = 128,
    NotUsed = 255,
    Invalid = InvalidValue,
    DifferentClockBase = FromBackupDataSource,
    DaylightSavingActive = DaylightSavingTimeEnabled,
    Skipped = NotUsed,
}

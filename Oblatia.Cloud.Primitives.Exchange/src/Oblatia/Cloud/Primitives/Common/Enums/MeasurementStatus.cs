namespace Oblatia.Cloud.Primitives.Common.Enums;

/// <summary>
/// Состояние измерения. VS_* follow table 12 of the data types and their states (the same values
/// as Oblatia.Hes.Exchanger.Core.Model.MeasurementStatus); the other members are the states the
/// device drivers report. Undefined = 0 is the default.
/// </summary>
public enum MeasurementStatus
{
    Undefined = 0,
    VS_DATAOK_TIMEOK = 1,
    VS_DATANO_TIMEOK,
    VS_DATAOK_TIMEERR,
    VS_DATANO_TIMEERR,
    VS_DATAWAIT,
    VS_DATAERR,
    /// <summary>Достоверное значение</summary>
    Valid,
    /// <summary>Штатное значение (только бит достоверности)</summary>
    Normal,
    /// <summary>Значение без признака ошибки</summary>
    Ok,
    /// <summary>Недостоверное значение</summary>
    Unreliable,
    /// <summary>Значение восстановлено устройством</summary>
    Recovered,
    /// <summary>Ошибочное значение</summary>
    Erroneous,
    /// <summary>Значение пропущено</summary>
    Missed,
    /// <summary>Значение с признаком ошибки</summary>
    Sustenance,
    /// <summary>Нет связи с устройством</summary>
    ConnectionError,
    // Names the measurement table export uses for the members above.
    Error = VS_DATAERR, NoDataInDevice = Missed
}

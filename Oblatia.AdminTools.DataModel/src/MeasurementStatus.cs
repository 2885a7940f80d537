namespace Oblatia.AdminTools.DataModel;

public enum MeasurementStatus
{
    /// <summary>
    /// Values are implicit, so inserting a member shifts every later one. None is zero.
    /// </summary>
    None,                   // '' codeNoValue
    VS_DATAOK_TIMEOK,       // 'Время корректно; Данные корректны'
    VS_DATANO_TIMEOK,       // 'Время корректно; Данные некорректны'
    VS_DATAOK_TIMEERR,      // 'Время некорректно; Данные корректны'
    VS_DATANO_TIMEERR,      // 'Время некорректно; Данные некорректны'
    VS_DATAWAIT,            // 'Ожидание'
    VS_DATAERR              // 'Ошибка чтения'
}

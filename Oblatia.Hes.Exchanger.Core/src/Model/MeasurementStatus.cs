namespace Oblatia.Hes.Exchanger.Core.Model;

/// <summary>
/// Таблица 12. Типы данных и их состояния
/// <see href="https://normativ.kontur.ru/document?moduleId=1&documentId=287927"/>
/// </summary>
public enum MeasurementStatus
{
    /// <summary>
    /// Измерения получены и время их измерения известно
    /// </summary>
    /// <remarks>Данные да Время да</remarks>
    VS_DATAOK_TIMEOK = 1,
    
    /// <summary>
    /// Время измерения известно, но данные недостоверны
    /// </summary>
    /// <remarks>Данные нет Время да</remarks>
    VS_DATANO_TIMEOK,
    
    /// <summary>
    /// Измерения получены, но  не соответсвуют времени 
    /// </summary>
    /// <remarks>Данные да Время нет</remarks>
    VS_DATAOK_TIMEERR,
    
    /// <summary>
    /// Измерения получены,но не соответсвуют времени и не достоверны 
    /// </summary>
    /// <remarks>Данные нет Время нет</remarks>
    VS_DATANO_TIMEERR,
    
    /// <summary>
    /// Измерения получены, но их достоверность и время измерений неизвестно
    /// </summary>
    /// <remarks>Получение данных</remarks>
    VS_DATAWAIT,
    
    /// <summary>
    /// Измерения не получены из-за выхода за допустимый диапазон измерений
    /// </summary>
    /// <remarks>Ошибка</remarks>
    VS_DATAERR
}

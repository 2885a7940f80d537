namespace Oblatia.Hes.Exchanger.Core.Model;

/// <summary>
/// Архивный период
/// </summary>
public enum ArchivePeriod
{
    /// <summary>
    ///  Не структурированные данные
    /// </summary>
    none = 0,
   
    /// <summary>
    /// Нано секунды
    /// </summary>
    NANOSECONDS,
    
    /// <summary>
    /// Микросекунды
    /// </summary>
    MICROSECONDS,
    /// <summary>
    /// Миллисекунды
    /// </summary>
    MILLISECONDS,
    
    /// <summary>
    /// Секунды
    /// </summary>
    SECONDS,
    
    /// <summary>
    /// Минуты
    /// </summary>
    MINUTES,
    
    /// <summary>
    /// Часы
    /// </summary>
    HOURS,
    
    /// <summary>
    /// Сутки
    /// </summary>
    DAYS,
    
    /// <summary>
    /// Недели
    /// </summary>
    WEEKS,
    
    /// <summary>
    /// Месяца
    /// </summary>
    MONTHS,
    
    /// <summary>
    /// Года
    /// </summary>
    YEARS,
    
    /// <summary>
    /// Декады - 10 лет
    /// </summary>
    DECADES
}

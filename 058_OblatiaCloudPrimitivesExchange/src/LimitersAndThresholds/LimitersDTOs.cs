namespace Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;

/// <summary>
/// Информация об ограничителях
/// </summary>
public record Limiter(
    /// <summary>
        /// Тип ограничителя
    /// </summary>
    LimiterType LimiterType,
    /// <summary>
    /// Контролируемый показатель
    /// </summary>
    string MonitoredValue,
    /// <summary>
    /// Норма порога
    /// </summary>
    ThresholdValue? ThresholdNormal,
    /// <summary>
    /// Миниммальное время превышения порога
    /// </summary>
    uint? MinOverThresholdDuration,
    /// <summary>
    /// Минимальное время понижения порога
    /// </summary>
    uint? MinUnderThresholdDuration,
    /// <summary>
    /// Действие для порога сверху
    /// </summary>
    RelayTypeForAction ActionOver,
    /// <summary>
    /// Действие для порога снизу
    /// </summary>
    RelayTypeForAction? ActionUnder);

/// <summary>
/// Информация об ограничителях
/// </summary>
public record LimiterDTO(
    /// <summary>
    /// Ограничители
    /// </summary>
    IEnumerable<Limiter> limiters);

/// <summary>
/// Пороги
/// </summary>
public record Threshold(
    /// <summary>
    /// Тип объекта
    /// </summary>
    string ObjectType,
    /// <summary>
    /// Значение
    /// </summary>
    ThresholdValue? Value);

/// <summary>
/// Информация о ограничениях
/// </summary>
public record ThresholdsDTO(IEnumerable<Threshold> Thresholds);

/// <summary>
/// Значение
/// </summary>
public record ThresholdValue(
    /// <summary>
    /// Значение
    /// </summary>
    string Value, 
    /// <summary>
    /// Единица измерения
    /// </summary>
    string ValueUnit);

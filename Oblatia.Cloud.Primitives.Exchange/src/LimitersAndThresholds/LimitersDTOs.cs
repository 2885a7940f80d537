namespace Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds;

/// <summary>
/// Информация об ограничителях
/// </summary>
public record Limiter
{
    public Limiter() { }

    // The limits page passes the values by these parameter names.
    public Limiter(LimiterType type, string monitoredValue, ThresholdValue? thresholdNormal, uint? minOverThresholdDuration,
        uint? minUnderThresholdDuration, RelayTypeForAction actionOver, RelayTypeForAction? actionUnder) =>
        (LimiterType, MonitoredValue, ThresholdNormal, MinOverThresholdDuration, MinUnderThresholdDuration, ActionOver, ActionUnder) =
        (type, monitoredValue, thresholdNormal, minOverThresholdDuration, minUnderThresholdDuration, actionOver, actionUnder);

    /// <summary>
    /// Тип ограничителя
    /// </summary>
    public LimiterType LimiterType { get; init; }
    /// <summary>
    /// Контролируемый показатель
    /// </summary>
    public string MonitoredValue { get; init; } = string.Empty;
    /// <summary>
    /// Норма порога
    /// </summary>
    public ThresholdValue? ThresholdNormal { get; init; }
    /// <summary>
    /// Миниммальное время превышения порога
    /// </summary>
    public uint? MinOverThresholdDuration { get; init; }
    /// <summary>
    /// Минимальное время понижения порога
    /// </summary>
    public uint? MinUnderThresholdDuration { get; init; }
    /// <summary>
    /// Действие для порога сверху
    /// </summary>
    public RelayTypeForAction ActionOver { get; init; }
    /// <summary>
    /// Действие для порога снизу
    /// </summary>
    public RelayTypeForAction? ActionUnder { get; init; }
}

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
public record ThresholdValue
{
    public ThresholdValue() { }

    // The limits page passes the unit as unit.
    public ThresholdValue(string value, string unit) => (Value, ValueUnit) = (value, unit);

    /// <summary>
    /// Значение
    /// </summary>
    public string Value { get; init; } = string.Empty;
    /// <summary>
    /// Единица измерения
    /// </summary>
    public string ValueUnit { get; init; } = string.Empty;
}

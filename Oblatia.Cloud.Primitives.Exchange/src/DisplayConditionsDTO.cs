namespace Oblatia.Cloud.Primitives.Exchange
{
    /// <summary>
    /// Условие для вывода показателей
    /// </summary>
    /// <param name="param">Идентификатор параметра устройства, который информирует об условии включения индикации</param>
    /// <param name="state">Состояние бита, индицируемое на устройстве</param>
    public record DisplayCondition(DisplayConditionItem param, IndicationConditionOperation state);

    /// <summary>
    /// Условия вывода показателей на дисплей устройства
    /// </summary>
    /// <param name="DisplayConditions">Условие вывода</param>
    public record DisplayConditionsDTO(DisplayCondition DisplayConditions);
}

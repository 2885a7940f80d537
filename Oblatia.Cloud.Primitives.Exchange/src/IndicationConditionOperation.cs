namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Состояние бита условия индикации: 0 the bit is clear (Equal), 1 the bit is set (NotEqual).
/// </summary>
public enum IndicationConditionOperation
{
    Disabled = 0,
    Enabled = 1,
    Equal = Disabled,
    NotEqual = Enabled,
}

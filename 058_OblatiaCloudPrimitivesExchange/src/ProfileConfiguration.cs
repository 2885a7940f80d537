namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Конфигурация профиля: the pages list the values and caption them from their names. No caller
/// names a value.
/// </summary>
public enum ProfileConfiguration
{
}

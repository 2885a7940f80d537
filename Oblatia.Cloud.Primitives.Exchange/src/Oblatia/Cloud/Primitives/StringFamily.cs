namespace Oblatia.Cloud.Primitives;

/// <summary>
/// Семейство строк, к которому относится свойство DTO.
/// </summary>
public enum StringFamily
{
    Properties,
}

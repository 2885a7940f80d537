namespace Oblatia.Cloud.Primitives.Exchange;

/// <summary>
/// Измерительный модуль высоковольтного устройства; the state flags of a module start with its name.
/// </summary>
public enum MeasuringModule
{
    MM1,
    MM2,
}

namespace Oblatia.AdminTools.DataModel;

/// <summary>
/// Группы библиотек типов устройств.
/// </summary>
public enum DeviceTypeGroups
{
    /// <summary>
    /// Однофазный электросчетчик
    /// </summary>
    MeterElectroPhaseOne,

    /// <summary>
    /// Трехфазный электросчетчик
    /// </summary>
    MeterElectroPhaseThree,

    /// <summary>
    /// Счетчик  ТЭ
    /// </summary>
    MeterEnergy,

    /// <summary>
    /// Temporary sits between MeterEnergy and Other, so Other is 4.
    /// </summary>
    Temporary,

    /// <summary>
    /// библиотеки не относящиеся к одной из групп выше.
    /// </summary>
    Other,
    /// <summary>
    /// N equals 5, one past Other.
    /// </summary>
    N
}

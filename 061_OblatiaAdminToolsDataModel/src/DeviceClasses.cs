namespace Oblatia.AdminTools.DataModel;

public enum DeviceClasses
{
    MeterElectroPhaseOne,
    MeterElectroPhaseThree,
    MeterEnergy,
    Concentrator,
    Modem,
    Gateway,
    Communication,
    Indicator,
    Other,

    /// <summary>
    /// N equals 9, one past Other.
    /// </summary>
    N
}

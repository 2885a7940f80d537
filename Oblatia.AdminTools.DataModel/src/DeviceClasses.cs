/*
 * Device categories. N is 9, the number of categories before it. The later names equal MeterEnergy
 * or Other.
 */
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

    N,
    // Names callers use for the members above.
    Meter = MeterEnergy, MeterUi = MeterEnergy, Electricity = MeterEnergy,
    None = Other, AT_DEVCLASS_UNKNOWN = Other
}

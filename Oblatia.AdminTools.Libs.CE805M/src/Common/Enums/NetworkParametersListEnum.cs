/*
 * Network parameters selectable for reading, mostly as per-phase values followed by a total:
 * voltages, angles, currents, active, reactive and full power, losses, power factors, frequency
 * and interphase voltages. Values are implicit and follow declaration order, so VoltageA is zero
 * and InterphaseVoltageCA is forty-seven, and reordering members changes every stored or compared
 * number.
 */
namespace Oblatia.AdminTools.Libs.CE805M.Common.Enums;


public enum NetworkParametersListEnum
{
    VoltageA,
    VoltageB,
    VoltageC,
    AngleVoltageAB,
    AngleVoltageBC,
    AngleVoltageCA,
    CurrentA,
    CurrentB,
    CurrentC,
    AngleCurrentVoltageA,
    AngleCurrentVoltageB,
    AngleCurrentVoltageC,
    ActivePowerA,
    ActivePowerB,
    ActivePowerC,
    ActivePower_NetworkParameterList, 
    ActivePowerConsumed,
    ActivePowerReleased,
    ReactivePowerA,
    ReactivePowerB,
    ReactivePowerC,
    ReactivePower,
    ReactivePowerConsumed,
    ReactivePowerReleased,
    FullPowerA,
    FullPowerB,
    FullPowerC,
    FullPower,
    ActivePowerLossesA,
    ActivePowerLossesB,
    ActivePowerLossesC,
    ActivePowerLosses,
    ActivePowerFactorA,
    ActivePowerFactorB,
    ActivePowerFactorC,
    ActivePowerFactor,
    ReactivePowerFactorA,
    ReactivePowerFactorB,
    ReactivePowerFactorC,
    ReactivePowerFactorCommon,
    Frequency,
    Voltage,
    Current,
    ReverseCurrent,
    AngleCurrentVoltage,
    InterphaseVoltageAB,
    InterphaseVoltageBC,
    InterphaseVoltageCA,
}

/*
 * Byte codes for the kind of value a parameter slot carries; every code from 0x00 to 0x17 has
 * exactly one member, 24 in all.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ParameterType : byte
{
    /// <summary>
    /// Zero marks a slot as unused and is also the enum's default value.
    /// </summary>
    NotUsing = 0x00,
    VoltageAnyPhase = 0x01,    
    VoltageDipSurgeDepth = 0x02,
    VoltageDipSurgeDuration = 0x03,
    ChannelNumber = 0x04,
    ClientAddress = 0x05,
    NumberOfEvents = 0x06,
    MagnitudeVoltageDeviation = 0x07,
    /// <summary>
    /// Codes 0x08 to 0x0B cover the four interval energy values A+, A-, R+ and R-.
    /// </summary>
    EnergyValueAPlusOnInterval = 0x08,
    EnergyValueAMinusOnInterval = 0x09,
    EnergyValueRPlusOnInterval = 0x0A,
    EnergyValueRMinusOnInterval = 0x0B,
    MaxValueConsumedActivePowerOnInterval = 0x0C,
    MaxValueZeroSequenceAsymmetryCoefficient = 0x0D,
    MaxVoltageValueDuringOvervoltage = 0x0E,
    DateTimeEndEvent = 0x0F,
    TotalDurationDisturbanceIntervals = 0x10,
    TotalNumberOfViolations = 0x11,
    DiscreteInput = 0x12,
    DiscreteOutput = 0x13,
    DiscreteChannelNumber = 0x14,
    DateTime = 0x15,
    State = 0x16,
    ID = 0x17
}

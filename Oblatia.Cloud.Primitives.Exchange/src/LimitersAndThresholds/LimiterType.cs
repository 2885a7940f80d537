/*
 * Names the six limiter kinds and writes them to JSON by name through the string converter. Every
 * later alias shares its value with one of the six, so parsing any alias gives the same limiter.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.LimitersAndThresholds
{
    /// <summary>
    /// Values are positions, 0 (PowerActive) to 5 (Temperature).
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum LimiterType
    {
        PowerActive,
        Current,
        Voltage,
        Imbalance,
        MagneticFieldPresent,
        /// <summary>
        /// A member without an explicit value takes the previous member's value plus one, so a new
        /// kind placed among the aliases needs its own explicit value.
        /// </summary>
        Temperature,
        // names the drivers and the pages use for the same six limiters
        ActivePower = PowerActive,
        ActivePowerOverload = PowerActive,
        maxPower = PowerActive,
        CurrentOverload = Current,
        maxCurrent = Current,
        VoltageOverload = Voltage,
        maxVoltage = Voltage,
        Unbalance = Imbalance,
        phasesUnbal = Imbalance,
        /// <summary>
        /// These four names all equal MagneticFieldPresent (4).
        /// </summary>
        MagneticField = MagneticFieldPresent,
        MagneticInfluence = MagneticFieldPresent,
        BadMagneticFieldPresent = MagneticFieldPresent,
        magnetic = MagneticFieldPresent,
        TemperatureSensor = Temperature,
        TemperatureError = Temperature,
        temperature = Temperature,
    }
}

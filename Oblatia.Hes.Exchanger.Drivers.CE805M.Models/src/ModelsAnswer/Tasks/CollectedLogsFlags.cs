/*
 * Selects the event logs to collect as a 32-bit mask, one bit per log. With the string converter,
 * a combination is written to JSON as comma-separated names.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Tasks;

/// <summary>
/// Журналы для опроса в Collected logs — сбор журналов событий DLMS/COSEM
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
[Flags]
public enum CollectedLogsFlags : uint
{
    None = 0,

    /// <summary>
    /// Flags combine by bitwise OR. For example, ParametersChanged|TimeChanged gives 0x11.
    /// </summary>
    ParametersChanged = 1u << 0,
    PowerSupply = 1u << 1,
    CurrentWithoutVoltage = 1u << 2,
    ElectronicSealTriggered = 1u << 3,
    TimeChanged = 1u << 4,
    TimeSynchronized = 1u << 5,
    VoltageEventsJournal = 1u << 6,
    RelayTriggered = 1u << 7,
    MagneticFieldDetected = 1u << 8,
    PowerQualityParametersChanged = 1u << 9,
    CommunicationModuleStateChanged = 1u << 10,
    SelfDiagnosisPerformed = 1u << 11,

    /// <summary>
    /// Bits 12 to 14 have no member, and this bit is 0x8000.
    /// </summary>
    OtherEvent = 1u << 15,
    CommunicationEvents = 1u << 16,
    AccessControl = 1u << 17,
    TangensOverhead = 1u << 18,
    DiscreteIOPorts = 1u << 19,
    TangentExceededIntegrationInterval2 = 1u << 20,

    PowerControl = 1u << 21,
    PowerBatteryCHRVControl = 1u << 22,
    SupplyRelayBlockeratorControl = 1u << 23,
    /// <summary>
    /// Bit 24 (0x01000000) is the highest named bit. Bits 25 to 31 have no member.
    /// </summary>
    TemperatureControl = 1u << 24
}

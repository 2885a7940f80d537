/*
 * Maps the one-byte relay command result to a name. Most values pair a relay (relay 1, relay 2,
 * load or signalling) with a planned or a completed switch.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;

/// <summary>
/// Результат исполнения команды реле — enum RelayExecutionResult 
/// (только для запросов 0x01 и 0x10)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CommandExecutionResult : byte
{
    /// <summary>
    /// 0x00 means no action was needed, and 0x03 is the general execution error. These two sit
    /// among the relay 2 results.
    /// </summary>
    ExectuionNotRequired = 0x00,
    Relay2TurnOffPlanned = 0x01,
    Relay2TurnOnPermitPlanned = 0x02,
    ExectionError = 0x03,
    Relay2TurnedOff = 0x04,
    Relay2TurnedOnPermitted = 0x05,
    Relay1TurnOnPlanned = 0x06,
    Relay1TurnOffPlanned = 0x07,
    Relay1TurnedOn = 0x08,
    Relay1TurnedOff = 0x09,
    LoadRelayTurnOffPlanned = 0x0A,
    LoadRelayTurnOnPlanned = 0x0B,
    LoadRelayTurnedOff = 0x0C,
    LoadRelayTurnedOn = 0x0D,
    SignallingRelayTurnOffPlanned = 0x0E,
    SignallingRelayTurnOnPlanned = 0x0F,
    SignallingRelayTurnedOff = 0x10,
    SignallingRelayTurnedOn = 0x11,
    /// <summary>
    /// 0x12 is the highest code and reports that relay control is locked.
    /// </summary>
    RelayControlLocked = 0x12
}

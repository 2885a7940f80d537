/*
 * Picks one of four relays by code. Relay2 is 0 and Relay1 is 1, the reverse of their names.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;

/// <summary>
/// Доступные типы реле (EnumOperations.E_RelayType)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum RelayType : byte
{
    Relay2 = 0x00,
    Relay1 = 0x01,
    LoadRelay = 0x02,
    SignalingRelay = 0x03
}

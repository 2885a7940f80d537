/*
 * Maps the one-byte relay state to a name. 0 means the state was not read.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;

/// <summary>
/// Состояние реле (RelayState)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum RelayState : byte
{
    NotRead = 0x00,
    Disabled = 0x01,
    Enabled = 0x02
}

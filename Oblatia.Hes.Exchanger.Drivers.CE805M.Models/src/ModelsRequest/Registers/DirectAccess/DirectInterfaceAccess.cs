/*
 * Direct interface access switch: 0 turns it off, 9 enables command and TCP.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers.DirectAccess;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DirectInterfaceAccess : byte
{
    Disabled = 0,
    CommandAndTcp = 9
}

/*
 * Security policy levels; 0x03 contains the 0x01 Authentication bit, and 0x02 has no member.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SecurityPolicy : byte
{
    None = 0x00,
    Authentication = 0x01,
    AuthenticationAndEncryption = 0x03,
}

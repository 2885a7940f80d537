/*
 * User role codes; unlike the byte enums around it, this one is backed by int.
 */
using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum UserType  : int
{
    None  = 0x00,
    User = 0x01,
    Admin = 0x02,
    SisAdmin = 0x03,
}

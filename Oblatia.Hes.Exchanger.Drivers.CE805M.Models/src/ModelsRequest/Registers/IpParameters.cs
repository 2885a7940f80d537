using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Zero means static addressing, so an unset byte reads as Static.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IpParameters : byte
{
    /// <summary>
    /// Статический IP
    /// </summary>
    Static = 0x00,

    /// <summary>
    /// Получать IP по DHCP
    /// </summary>
    Dhcp = 0x01
}

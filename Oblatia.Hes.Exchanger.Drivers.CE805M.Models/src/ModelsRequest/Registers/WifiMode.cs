using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.Registers;

/// <summary>
/// Values 0x02 to 0x04 are all access point variants that differ only in security.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum WifiMode : byte
{
    /// <summary>
    /// Отключен
    /// </summary>
    Disabled = 0x00,

    /// <summary>
    /// Клиент
    /// </summary>
    Client = 0x01,

    /// <summary>
    /// Точка доступа без пароля
    /// </summary>
    AccessPointOpen = 0x02,

    /// <summary>
    /// Точка доступа WPA-PSK
    /// </summary>
    AccessPointWpaPsk = 0x03,

    /// <summary>
    /// Точка доступа WPA2-PSK
    /// </summary>
    AccessPointWpa2Psk = 0x04
}

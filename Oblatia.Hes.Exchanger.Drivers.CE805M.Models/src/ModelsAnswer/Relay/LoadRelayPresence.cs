using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Relay;

/// <summary>
/// Информация о наличии реле нагрузки (только для запроса 0x01)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum LoadRelayPresence : byte
{
    /// <summary>
    /// NotRead is 0, so an unset field means the relay was not read, not that it is absent.
    /// </summary>
    NotRead = 0x00,      // не считывалась
    Absent = 0x01,      // отсутствует
    Present = 0x02      // присутствует
}

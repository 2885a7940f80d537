using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.NetworkRegistrationStatus;

/// <summary>
/// Состояние регистрации в сети
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum NetworkRegStatus : byte
{
    /// <summary>
    /// Повторная регистрация в сети
    /// </summary>
    Idle = 0x00,

    /// <summary>
    /// Зарегистрирован
    /// </summary>
    Home = 0x01,

    /// <summary>
    /// Поиск сети
    /// </summary>
    Searching = 0x02,

    /// <summary>
    /// В регистрации отказано
    /// </summary>
    Denied = 0x03,

    /// <summary>
    /// Неизвестно
    /// </summary>
    Unknown = 0x04,

    /// <summary>
    /// Роуминг
    /// </summary>
    Roaming = 0x05
}

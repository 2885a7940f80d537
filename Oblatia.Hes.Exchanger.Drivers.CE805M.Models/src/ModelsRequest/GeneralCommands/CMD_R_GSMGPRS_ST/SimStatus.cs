using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

/// <summary>
/// Состояние SIM карты с точки зрения запросчика
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SimStatus : byte
{
    /// <summary>
    /// Не используется
    /// </summary>
    NotUsed = 0,

    /// <summary>
    /// В норме
    /// </summary>
    Normal = 1,

    /// <summary>
    /// Требует ввод PIN
    /// </summary>
    PinRequired = 2,

    /// <summary>
    /// Требует ввод PUK
    /// </summary>
    PukRequired = 3,

    /// <summary>
    /// Требует ввод PIN2
    /// </summary>
    Pin2Required = 4,

    /// <summary>
    /// Требует ввод PUK2
    /// </summary>
    Puk2Required = 5,

    /// <summary>
    /// Требует ввод персонального пароля
    /// </summary>
    PersonalPasswordRequired = 6,

    /// <summary>
    /// SIM-карта отсутствует или неисправна
    /// </summary>
    NotPresentOrFaulty = 7
}

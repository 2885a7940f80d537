using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.GSM_GPRS.CMD_R_GSMGPRS_ST.GpsStatusV4_11;

/// <summary>
/// Состояние соединения по каналу TCP (состояние сессии)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum DalnoVoConnectionState : byte
{
    /// <summary>
    /// Соединение не установлено
    /// </summary>
    NotEstablished = 0x00,

    /// <summary>
    /// Инициализация…
    /// </summary>
    Initialization = 0x01,

    /// <summary>
    /// Подключение к серверу…
    /// </summary>
    ConnectingToServer = 0x02,

    /// <summary>
    /// Установлено
    /// </summary>
    Connected = 0x03
}

/// <summary>
/// Соединение по каналу CSD (коммутируемый канал)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum CsdConnectionState : byte
{
    /// <summary>
    /// Не определено
    /// </summary>
    Undefined = 0x00,

    /// <summary>
    /// Инициализация…
    /// </summary>
    GsmInitialization = 0x01,

    /// <summary>
    /// Ожидание регистрации GSM
    /// </summary>
    WaitingForGsmRegistration = 0x02,

    /// <summary>
    /// Установлено
    /// </summary>
    Connected = 0x06,

    /// <summary>
    /// Ожидание входящего вызова
    /// </summary>
    WaitingForIncomingConnection = 0x07
}

/// <summary>
/// Результат проверки доступности сервера сотовой сети
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ServerCheckResult : byte
{
    /// <summary>
    /// Не определено
    /// </summary>
    Undefined = 0x00,

    /// <summary>
    /// Успешно
    /// </summary>
    Success = 0x01,

    /// <summary>
    /// Неуспешно
    /// </summary>
    Failed = 0x02,

    /// <summary>
    /// Ошибка
    /// </summary>
    Error = 0x03
}

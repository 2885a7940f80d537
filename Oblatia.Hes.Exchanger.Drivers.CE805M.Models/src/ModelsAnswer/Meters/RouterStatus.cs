using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

/// <summary>
/// Состояние маршрутизатора счётчика (внутреннее перечисление Router status)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum RouterStatus : byte
{
    /// <summary>
    /// Неопределенное состояние
    /// </summary>
    Undefined = 0x00,

    /// <summary>
    /// Маршрутизатор найден
    /// </summary>
    Found = 0x01,

    /// <summary>
    /// Маршрутизатор принят
    /// </summary>
    Accepted = 0x02,

    /// <summary>
    /// Маршрутизатор потерян
    /// </summary>
    Lost = 0x03,

    /// <summary>
    /// Маршрутизатор не найден
    /// </summary>
    NotFound = 0x04,

    /// <summary>
    /// Маршрутизатор отклонён
    /// </summary>
    Rejected = 0x05,

    /// <summary>
    /// Маршрут не найден
    /// </summary>
    RouteNotFound = 0x06,

    /// <summary>
    /// Ошибка запроса: таймаут
    /// </summary>
    RequestTimeout = 0x07,

    /// <summary>
    /// Ошибка запроса: ошибка запроса
    /// </summary>
    RequestError = 0x08,

    /// <summary>
    /// Ошибка стека
    /// </summary>
    StackError = 0x09,

    /// <summary>
    /// Ошибка фрейма (кадра)
    /// </summary>
    FrameError = 0x0A,

    /// <summary>
    /// Команда не разрешена
    /// </summary>
    NotAllowed = 0x0B,

    /// <summary>
    /// Стек занят
    /// </summary>
    StackBusy = 0x0C,

    /// <summary>
    /// Буфер отсутствует
    /// </summary>
    NoBuffer = 0x0D,

    /// <summary>
    /// Внутренняя ошибка
    /// </summary>
    InternalError = 0x0E
}

using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.DirectAccessControll;

/// <summary>
/// Состояние прямого доступа
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum InterfaceState
{
    /// <summary>
    /// Закрыт
    /// </summary>
    Closed = 0x00,

    /// <summary>
    /// Ожидание открытия
    /// </summary>
    WaitForOpen = 0x01,

    /// <summary>
    /// Открыт
    /// </summary>
    Opened = 0x02
}

/// <summary>
/// Действие с прямым доступом
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum InterfaceAction : byte
{
    /// <summary>
    /// Открыть
    /// </summary>
    Open = 0x00,

    /// <summary>
    /// Закрыть
    /// </summary>
    Close = 0x01
}

/// <summary>
/// Тип интерфейса связи в режиме master
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum MasterInterfaceType
{
    /// <summary>
    /// GSM модем
    /// </summary>
    GSM = 0x00,

    /// <summary>
    /// COM1 (RS485)
    /// </summary>
    RS485_1 = 0x01,

    /// <summary>
    /// COM2 (RS485)
    /// </summary>
    RS485_2 = 0x02,

    /// <summary>
    /// Пустой
    /// </summary>
    Empty = 0x03,

    /// <summary>
    /// TCP порт 5205 (Ethernet)
    /// </summary>
    TCP_port_5205 = 0x04,

    /// <summary>
    /// TCP GPRS, 3G, 4G
    /// </summary>
    TCP_GPRS_3G_4G = 0x05,

    /// <summary>
    /// USB (в качестве интерфейса для удалённого указания времени)
    /// </summary>
    USB = 0x06,
}

/// <summary>
/// Тип интерфейса связи в режиме slave
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SlaveInterfaceType
{
    /// <summary>
    /// GSM модем
    /// </summary>
    GSM = 0x00,

    /// <summary>
    /// COM1 (RS485)
    /// </summary>
    RS485_1 = 0x01,

    /// <summary>
    /// COM2 (RS485)
    /// </summary>
    RS485_2 = 0x02,

    /// <summary>
    /// Модуль связи
    /// </summary>
    Communication_Module = 0x03,
}

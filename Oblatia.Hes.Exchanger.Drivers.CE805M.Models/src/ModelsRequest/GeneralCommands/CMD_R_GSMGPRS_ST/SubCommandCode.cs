using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsRequest.GeneralCommands.CMD_R_GSMGPRS_ST;

/// <summary>
/// Типы подкоманд которые можно запросить из CMD_R_GSMGPRS_ST
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum SubcommandCode : byte
{
    /// <summary>
    /// Состояние SIM
    /// </summary>
    SimStatus = 0,

    /// <summary>
    /// Состояние соединения по GPRS
    /// </summary>
    GprsConnectionStatus = 1,

    /// <summary>
    /// Данные пакета INF (протокол GPRS)
    /// </summary>
    GprsInfPacket = 2,

    /// <summary>
    /// Данные пакета TSN (протокол GPRS)
    /// </summary>
    GprsTsnPacket = 3,

    /// <summary>
    /// Данные пакета WRD (протокол GPRS)
    /// </summary>
    GprsWrdPacket = 4,

    /// <summary>
    /// Данные пакета ENQ (протокол GPRS)
    /// </summary>
    GprsEnqPacket = 5,

    /// <summary>
    /// Состояние задачи передачи данных
    /// </summary>
    DataTransferTaskStatus = 6,

    /// <summary>
    /// Системный адрес УСПД
    /// </summary>
    SystemAddress = 7,

    /// <summary>
    /// Качество сигнала в соте
    /// </summary>
    CellSignalQuality = 8,

    /// <summary>
    /// Данные пакета INF4 (протокол GPRS)
    /// </summary>
    GprsInf4Packet = 9,

    /// <summary>
    /// Данные пакета DAC (протокол GPRS)
    /// </summary>
    GprsDacPacket = 10,

    /// <summary>
    /// Данные пакета DAC v4.6 (протокол GPRS)
    /// </summary>
    GprsDacPacketAlt = 11,

    /// <summary>
    /// Состояния последнего сокета
    /// </summary>
    LastServerSocketError = 12,

    /// <summary>
    /// Статистика работы с серверами
    /// </summary>
    Statistics = 13,

    /// <summary>
    /// Данные счета на номере СИМ-карты
    /// </summary>
    BalanceResponse = 14,

    /// <summary>
    /// Состояние GPS-трекинга
    /// </summary>
    GpsStatus = 15,

    /// <summary>
    /// Состояние регистрации в сети, цифра 017
    /// </summary>
    NetworkRegistrationStatus = 18,

    /// <summary>
    /// Состояние GPS-трекинга v. 4.6, цифра 019
    /// </summary>
    GpsStatusV4_6 = 19,

    /// <summary>
    /// Состояние GPS-трекинга v. 4.11, цифра 20
    /// </summary>
    GpsStatusV4_11 = 20
}

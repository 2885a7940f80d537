using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

/// <summary>
/// Codes run without gaps from 0x00 to 0x2A. Success is 0x03, so default(ExchangeStatus) is
/// NotPerformed, not Success. InProgress (0x0A) is an intermediate state, not a final result. From
/// 0x15 on, the members carry a Modem prefix and describe errors from the communication modem or
/// its network rather than from the meter. The string converter writes member names, so renaming a
/// member changes the JSON text that consumers see. Adding a value after 0x2A leaves the existing
/// codes unchanged.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum ExchangeStatus : byte
{
    /// <summary>
    /// Обмен не выполнялся
    /// </summary>
    NotPerformed = 0x00,

    /// <summary>
    /// Нет ответа от счётчика
    /// </summary>
    NoResponse = 0x01,

    /// <summary>
    /// Обмен прерван (ошибка при управлении реле)
    /// </summary>
    Aborted = 0x02,

    /// <summary>
    /// Обмен завершён успешно
    /// </summary>
    Success = 0x03,

    /// <summary>
    /// Внутренняя ошибка (системная)
    /// </summary>
    InternalError = 0x04,

    /// <summary>
    /// Неверный ответ от устройства
    /// </summary>
    InvalidResponse = 0x05,

    /// <summary>
    /// Неверная дата и время в счётчике
    /// </summary>
    InvalidCounterDateTime = 0x06,

    /// <summary>
    /// Ранний сбор информации со счётчика
    /// </summary>
    PrematureCollection = 0x07,

    /// <summary>
    /// Интерфейс, через который подключен счётчик, занят выполнением другого задания
    /// </summary>
    InterfaceBusy = 0x08,

    /// <summary>
    /// Отсутствие обмена данными
    /// </summary>
    NoConnection = 0x09,

    /// <summary>
    /// Обмен данными выполняется
    /// </summary>
    InProgress = 0x0A,

    /// <summary>
    /// Неверный или отсутствующий пароль доступа
    /// </summary>
    InvalidOrMissingPassword = 0x0B,

    /// <summary>
    /// Неизвестное (неизвестно, возможно версия устаревшая) устройство
    /// </summary>
    UnknownDevice = 0x0C,

    /// <summary>
    /// Не удалось установить связь со счётчиком
    /// </summary>
    DeviceConnectionNotEstablished = 0x0D,

    /// <summary>
    /// Соединение со счётчиком потеряно
    /// </summary>
    DeviceConnectionLost = 0x0E,

    /// <summary>
    /// Счётчик не отвечает на запрос
    /// </summary>
    DeviceNotResponding = 0x0F,

    /// <summary>
    /// Запрос не выполнен, соединение со счётчиком было установлено
    /// </summary>
    RequestFailedAfterEstablishedConnection = 0x10,

    /// <summary>
    /// Общая ошибка запроса со счётчиком
    /// </summary>
    RequestError = 0x11,

    /// <summary>
    /// Coordinator is Busy
    /// </summary>
    CommunicationDeviceBusy = 0x12,

    /// <summary>
    /// No IP addresses have been downloaded to the device
    /// </summary>
    NoDeviceAddressesLoaded = 0x13,

    /// <summary>
    /// Device serial number doesn’t match the SM server list
    /// </summary>
    SerialNumberMismatch = 0x14,

    /// <summary>
    /// Internal modem error
    /// </summary>
    ModemInternalError = 0x15,

    /// <summary>
    /// Modem exchange timeout (no reply from device)
    /// </summary>
    ModemExchangeTimeout = 0x16,

    /// <summary>
    /// Invalid data unit
    /// </summary>
    ModemInvalidDataUnit = 0x17,

    /// <summary>
    /// Invalid data length
    /// </summary>
    ModemInvalidDataLength = 0x18,

    /// <summary>
    /// Verification error
    /// </summary>
    ModemVerificationError = 0x19,

    /// <summary>
    /// A required data field is missing (sent in reply to request 0x63)
    /// </summary>
    ModemMissingDataField = 0x1A,

    /// <summary>
    /// Data format is incorrect (sent in reply to request 0x63)
    /// </summary>
    ModemIncorrectFormat = 0x1B,

    /// <summary>
    /// A device with the specified network address is already created
    /// </summary>
    ModemDuplicateDeviceAddress = 0x1C,

    /// <summary>
    /// Device with specified address not found in the Radiomodem
    /// </summary>
    ModemSpecifiedDeviceNotFoundinRadioModule = 0x1D,

    /// <summary>
    /// Device is not responding
    /// </summary>
    ModemDeviceNotResponding = 0x1E,

    /// <summary>
    /// Parameter not supported
    /// </summary>
    ModemParameterNotSupported = 0x1F,

    /// <summary>
    /// Total hardware overage
    /// </summary>
    ModemTotalHardwareOverage = 0x20,

    /// <summary>
    /// Network construction stopped
    /// </summary>
    ModemNetworkConstructionStopped = 0x21,

    /// <summary>
    /// Instant route error detection
    /// </summary>
    ModemInstantRouteErrorDetection = 0x22,

    /// <summary>
    /// Non-volatile memory read/write error
    /// </summary>
    ModemNonVolatileMemoryReadWriteError = 0x23,

    /// <summary>
    /// FRAM read/write errors
    /// </summary>
    ModemFerroelectricReadWriteErrors = 0x24,

    /// <summary>
    /// Checksum error
    /// </summary>
    ModemChecksumError = 0x25,

    /// <summary>
    /// The specified code has no function for this device
    /// </summary>
    ModemSpecifiedCodeNofunction = 0x26,

    /// <summary>
    /// Modem does not support the command
    /// </summary>
    ModemModemDoesNotSupportTheCommand = 0x27,

    /// <summary>
    /// The child node is not responding
    /// </summary>
    ModemChildNodeNotResponding = 0x28,

    /// <summary>
    /// The child node is not registered on the network
    /// </summary>
    ModemChildNodeNotRegisteredOnTheNetwork = 0x29,

    /// <summary>
    /// Module is not registered in the coordinator
    /// </summary>
    ModemModuleNotRegisteredInTheCoordinator = 0x2A
}

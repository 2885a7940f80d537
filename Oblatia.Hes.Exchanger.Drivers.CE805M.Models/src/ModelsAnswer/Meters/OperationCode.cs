using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Meters;

/// <summary>
/// Internal enumeration "Operation code" (коды операций связи со счётчиком)
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum OperationCode : byte
{
    /// <summary>
    /// Не определен
    /// </summary>
    None = 0x00,

    /// <summary>
    /// SNRM
    /// </summary>
    SNRM = 0x01,

    /// <summary>
    /// Авторизация
    /// </summary>
    Authorization = 0x02,

    /// <summary>
    /// Чтение заводского номера
    /// </summary>
    ReadingSerialNumber = 0x03,

    /// <summary>
    /// Чтение типа счетчика
    /// </summary>
    ReadingMeterType = 0x04,

    /// <summary>
    /// Чтение версии счетчика
    /// </summary>
    ReadingMeterVersion = 0x05,

    /// <summary>
    /// Чтение СКОП
    /// </summary>
    ReadingMeterSkop = 0x06,

    /// <summary>
    /// Чтение информации о счетчике
    /// </summary>
    ReadingMeterInfo = 0x07,

    /// <summary>
    /// Чтение даты и времени
    /// </summary>
    ReadingDateTime = 0x08,

    /// <summary>
    /// Чтение энергии на конец месяца
    /// </summary>
    EndOfMonthEnergyReading = 0x09,

    /// <summary>
    /// Чтение энергии на конец дня
    /// </summary>
    EndOfDayEnergyReading = 0x0A,

    /// <summary>
    /// Чтение текущих значений энергии
    /// </summary>
    ReadingCurrentEnergyValues = 0x0B,

    /// <summary>
    /// Чтение коммерческого профиля нагрузки
    /// </summary>
    ReadingCommercialProfile = 0x0C,

    /// <summary>
    /// Чтение текущих значений сетевых параметров
    /// </summary>
    ReadingCurrentNetworkParameterValues = 0x0D,

    /// <summary>
    /// Чтение периода съема профиля
    /// </summary>
    ReadingProfileCapturePeriod = 0x0E,

    /// <summary>
    /// Чтение параметров профиля
    /// </summary>
    ReadingProfileParameters = 0x0F,

    /// <summary>
    /// Чтение состояния реле
    /// </summary>
    ReadingRelayStatus = 0x10,

    /// <summary>
    /// Чтение флагов событий
    /// </summary>
    ReadingEventFlags = 0x11,

    /// <summary>
    /// Чтение журнала
    /// </summary>
    ReadingLog = 0x12,

    /// <summary>
    /// Чтение конфигурации реле нагрузки
    /// </summary>
    ReadingLoadRelayConfiguration = 0x13,

    /// <summary>
    /// Чтение конфигурации реле аварийной сигнализации
    /// </summary>
    ReadingAlarmRelayConfiguration = 0x14,

    /// <summary>
    /// Получение кода авторизации
    /// </summary>
    ObtainingAuthorizationCode = 0x15,

    /// <summary>
    /// Синхронизация времени
    /// </summary>
    TimeSynchronization = 0x16,

    /// <summary>
    /// Очистка флагов событий
    /// </summary>
    ClearingEventFlags = 0x17,

    /// <summary>
    /// Снятие текущих значений
    /// </summary>
    CapturingCurrentValues = 0x18,

    /// <summary>
    /// Управление реле
    /// </summary>
    RelayControl = 0x19,

    /// <summary>
    /// Запись даты и времени
    /// </summary>
    RecordingDateTime = 0x1A,

    /// <summary>
    /// Запись пароля
    /// </summary>
    RecordingPassword = 0x1B,

    /// <summary>
    /// Запись лимита мощности
    /// </summary>
    PowerLimitRecording = 0x1C,

    /// <summary>
    /// Запись лимита энергии
    /// </summary>
    EnergyLimitRecording = 0x1D,

    /// <summary>
    /// Запись расписания тарифов
    /// </summary>
    RecordingTariffSchedule = 0x1E,

    /// <summary>
    /// Запись сезонного расписания тарифов
    /// </summary>
    RecordingSeasonalTariffSchedule = 0x1F,

    /// <summary>
    /// Запись недельного расписания тарифов
    /// </summary>
    RecordingWeeklyTariffSchedule = 0x20,

    /// <summary>
    /// Запись дневного расписания тарифов
    /// </summary>
    RecordingDailyTariffSchedule = 0x21,

    /// <summary>
    /// Запись даты активации пассивного календаря
    /// </summary>
    RecordingActivationDatePassiveCalendar = 0x22,

    /// <summary>
    /// Запись специальных дней
    /// </summary>
    RecordingSpecialDays = 0x23,

    /// <summary>
    /// Запись конфигурации реле
    /// </summary>
    WriteRelayConfiguration = 0x24
}

using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группы отображения параметров состояния и режимов работы счетчика
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 01—07	Настройка групп отображения параметров состояния и режимов работы счетчика	cx-001 — 007
/// 08	Текущие измерения	cx-008
/// 09	Энергия на конец суток	cx-009
/// 10	Энергия за сутки	cx-010
/// 11	Энергия на конец месяца	cx-011
/// 12	Энергия за месяц	cx-012
/// 13	Энергия на конец года	cx-013
/// 14	Энергия за год	cx-014
/// 15	Энергия фиксированная по событиям	cx-015
/// 16	Максимумы мощности за месяц по зонам	cx-016
/// 17	Измерения датчика реального времени	cx-017
/// 18	Конфигурация датчика реального времени	cx-017
/// 19	Напряжение по фазам	cx-018
/// 20	Линейное напряжение	cx-019
/// 21	Ток по фазам	cx-020
/// 22	Активная мощность	cx-021
/// 23	Реактивная мощность	cx-022
/// 24	Полная мощность	cx-023
/// 25	Коэффициент активной мощности	cx-024
/// 26	Угол между напряжением и током	cx-025
/// 27	Частота сети	cx-026
/// 28	Состояние реле	cx-027
/// 29	Электронная пломба	cx-028
/// 30	Настройки интерфейсов	cx-029
/// 31	Коэффициент внешнего трансформатора	cx-030
/// 32	Тарифный план (состояние и конфигурация)	cx-031
/// 33	Текущий тарифный график	cx-032
/// 34	Суточный тарифный график	cx-033
/// 35	Сезонный тарифный график	cx-034
/// 36	Праздники и циклические даты	cx-035
/// 37	Прогноз мощности	cx-071
/// 38	Состояние сводного контроля качества электроэнергии	cx-072
/// 39	Последние провалы и перенапряжения	cx-073
/// 40	Отключения питания	cx-074
/// 41	Отклонение напряжения	cx-075
/// 42	Границы контроля сети	cx-076
/// 43	Программно-аппаратная структура	cx-30000
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx08 : byte
{
    /// <summary>
    /// Текущие измерения
    /// </summary>
    CurrentMeasurings = 1,

    /// <summary>
    /// Энергия на конец суток
    /// </summary>
    EnergyEndDay = 2,

    /// <summary>
    /// Энергия за сутки
    /// </summary>
    EnergyPerDay = 3,

    /// <summary>
    /// Энергия на конец месяца
    /// </summary>
    EnergyEndMonth = 4,

    /// <summary>
    /// Энергия за месяц
    /// </summary>
    EnergyPerMonth = 5,

    /// <summary>
    /// Энергия на конец года
    /// </summary>
    EnergyEndYear = 6,

    /// <summary>
    /// Энергия за год
    /// </summary>
    EnergyPerYear = 7,

    /// <summary>
    /// Энергия фиксированная по событиям
    /// </summary>
    EnergyFixByEvents = 8,

    /// <summary>
    /// Максимумы мощности за месяц по зонам
    /// </summary>
    EnergyMonthMaxByZones = 9,

    /// <summary>
    /// Измерения датчика реального времени
    /// </summary>
    RtcMeasurings = 0x0A,

    /// <summary>
    /// Конфигурация датчика реального времени
    /// </summary>
    RtcConfiguration = 0x0B,

    /// <summary>
    /// Напряжение по фазам
    /// </summary>
    VoltageByPhases = 0x0C,

    /// <summary>
    /// Линейное напряжение
    /// </summary>
    LineVolatge = 0x0D,

    /// <summary>
    /// Ток по фазам
    /// </summary>
    CurrentByPhases = 0x0E,

    /// <summary>
    /// Активная мощность
    /// </summary>
    ActivePower = 0x0F,

    /// <summary>
    /// Реактивная мощность
    /// </summary>
    ReactivePower = 0x10,

    /// <summary>
    /// Полная мощность
    /// </summary>
    FullPower = 0x11,

    /// <summary>
    /// Коэффициент активной мощности
    /// </summary>
    ActivePowerFactor = 0x12,

    /// <summary>
    /// Угол между напряжением и током
    /// </summary>
    CurrentVoltageAngle = 0x13,

    /// <summary>
    /// Частота сети
    /// </summary>
    PowerGridFrequency = 0x14,

    /// <summary>
    /// Состояние реле
    /// </summary>
    RelayStatus = 0x15,

    /// <summary>
    /// Электронная пломба
    /// </summary>
    ElectronicSeals = 0x16,

    /// <summary>
    /// Настройки интерфейсов
    /// </summary>
    InterfaceSettings = 0x17,

    /// <summary>
    /// коэффициент внешнего трансформатора
    /// </summary>
    ExternalTransformerCoefficient = 0x18,

    /// <summary>
    /// Тарифный план (состояние и конфигурация)
    /// </summary>
    TariffingSatusAndConfiguration = 0x19,

    /// <summary>
    /// Текущий тарифный график
    /// </summary>
    CurrentDayTariffSchedule = 0x1A,

    /// <summary>
    /// Суточный тарифный график
    /// </summary>
    DailyTariffSchedule = 0x1B,

    /// <summary>
    /// Сезонный тарифный график
    /// </summary>
    SeasonalTariffSchedule = 0x1C,

    /// <summary>
    /// Праздники и циклические даты
    /// </summary>
    SpecialCyclicalDates = 0x1D,

    /// <summary>
    /// Прогноз мощности
    /// </summary>
    PowerForecast = 0x1F,

    /// <summary>
    /// Состояние сводного контроля качества электроэнергии
    /// </summary>
    GostNetworkQualityControlStatus = 0x21,

    /// <summary>
    /// Последние провалы и перенапряжения
    /// </summary>
    GostLastVoltageDipsAndOvervoltages = 0x22,

    /// <summary>
    /// Отключения питания
    /// </summary>
    GostPowerOutage = 0x23,

    /// <summary>
    /// Отклонение напряжения
    /// </summary>
    GostVoltageDeviation = 0x24,

    /// <summary>
    /// Границы контроля сети
    /// </summary>
    PowerGridControlBoundaries = 0x25,

    /// <summary>
    /// Программно-аппаратная структура
    /// </summary>
    IntegratedSoftwareDescriptionSystem = 0x30,
}

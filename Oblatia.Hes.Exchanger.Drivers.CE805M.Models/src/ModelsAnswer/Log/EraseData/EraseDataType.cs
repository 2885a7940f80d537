using System.Text.Json.Serialization;

namespace Oblatia.Hes.Exchanger.Drivers.CE805M.Models.ModelsAnswer.Log.EraseData;

/// <summary>
/// The string converter writes names for defined codes and a plain number for any other code.
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum EraseDataType : sbyte
{
    /// <summary>
    /// Negative codes select a single data kind. The values from -1 down to -9 follow ProfileType's
    /// list of profile kinds.
    /// </summary>
    EraseMonthlyTotals = -1,        // Стереть месячные итоги
    EraseMonthlyConsumption = -2,   // Стереть потребление мес.
    EraseDailyTotals = -3,          // Стереть суточные итоги
    EraseDailyConsumption = -4,     // Стереть потребление сут.
    EraseCurrentTotals = -5,        // Стереть текущие итоги
    EraseCommercialLoadProfile = -6,    // Стереть коммерческий профиль нагрузки
    EraseCircuitParameters = -7,    // Стереть показатели качества
    EraseTechnicalLoadProfile = -8, // Стереть техн. профиль нагрузки
    ErasePowerMaximums = -9,        // Стереть максимумы мощности

    // Работает только с протоколом 'СЕ'
    EraseAllData = 0x00,            // Стереть все данные
    /// <summary>
    /// Codes 0x02 to 0x0B have no name. Between 0x0C and 0x13 the codes run without gaps.
    /// </summary>
    EraseAllProfiles = 0x01,        // Стереть все профили
    EraseOwnUSPDLog = 0x0C,         // Стереть личный журнал УСПД
    EraseSummaryLogData = 0x0D,     // Стереть данные суммарного журнала
    EraseConnectedDeviceLogs = 0x0E,    // Стереть журналы присоединяемых устройств
    EraseMeterReplacementData = 0x0F,   // Стереть журналы с данными о замене счетчиков
    EraseRouteNumbers = 0x10,       // Стереть номера маршрутов
    EraseMainAndAlternativeMWDIRoutes = 0x11, // Стереть осн. и альт. маршруты МВЦИ
    EraseMeterLogs = 0x12,          // Стереть журналы счетчиков
    ErasePlugAndPlayLog = 0x13      // Erase the Plug & Play log
}

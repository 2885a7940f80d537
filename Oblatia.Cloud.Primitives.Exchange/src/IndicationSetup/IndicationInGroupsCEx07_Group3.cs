using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группа: Мгновенные-1
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 1	Напряжения фаз и батареи	110 (разделитель ':')	U, Uab, Ubс, Uca, Up	DataIndex = 13, 16, 17, 18, 54
/// 2	Токи фаз и нулевого провода	11 (разделитель ':')	I, I0	DataIndex = 21, 23
/// 3	Частота сети	4 (разделитель ':')	f	DataIndex = 27
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx07_Group3 : byte
{
    /// <summary>
    /// Напряжения фаз и батареи
    /// </summary>
    PhaseAndBatteryVoltage,

    /// <summary>
    /// Токи фаз и нулевого провода
    /// </summary>
    PhaseCurrent,

    /// <summary>
    /// Частота сети
    /// </summary>
    NetworkFrequency,
}

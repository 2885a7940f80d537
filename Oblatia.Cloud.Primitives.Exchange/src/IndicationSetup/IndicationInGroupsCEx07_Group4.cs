using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группа: Мгновенные-2
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 1	Активная мощность суммарная и по фазам	111 или 1001 (разделитель ':')	P, PA, PB, PC	DataIndex = 33 и 34, 35, 36
/// 2	Реактивная мощность суммарная и по фазам	011 или 1001 (разделитель ':')	Q, PA, PB, PC	DataIndex = 45 и 46, 47, 48
/// 3	Полная мощность суммарная и по фазам	111 или 1001 (разделитель ':')	S, SA, SB, SC	DataIndex = 57 и 58, 59, 60
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx07_Group4 : byte
{
    /// <summary>
    /// Активная мощность суммарная и по фазам
    /// </summary>
    ActivePower,

    /// <summary>
    /// Реактивная мощность суммарная и по фазам
    /// </summary>
    ReactivePower,

    /// <summary>
    /// Полная мощность суммарная и по фазам
    /// </summary>
    FullPower,
}

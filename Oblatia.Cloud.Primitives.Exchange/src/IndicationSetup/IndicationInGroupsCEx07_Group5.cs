using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группа: Сигнальные реле
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 1	Сигнальное реле-1	-	SR-1	DataIndex = 77
/// 3	Сигнальное реле-2	-	SR-2	DataIndex = 80
/// 4	Сигнальное реле-3	-	SR-3	DataIndex = 81
/// 5	Реле нагрузки	-	RN	DataIndex = 78
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx07_Group5 : byte
{
    /// <summary>
    /// Режим работы таймера сигнального реле-1
    /// </summary>
    RelaySignal1,

    /// <summary>
    /// Режим работы таймера сигнального реле-2
    /// </summary>
    RelaySignal2,

    /// <summary>
    /// Режим работы таймера сигнального реле-3
    /// </summary>
    RelaySignal3,

    /// <summary>
    /// Режим работы таймера реле нагрузки
    /// </summary>
    RelayLoad,
}

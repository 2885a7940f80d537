using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группа: Состояние модуля связи на COM1/COM2
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 1	Состояние модуля связи на COM1	-	CC-1 - режим работы COM1	DataIndex = 85
/// 2	Состояние модуля связи на COM2	-	CC-2 - режим работы COM2	DataIndex = 86
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx07_Group6 : byte
{
    /// <summary>
    /// Состояние модуля связи на COM1
    /// </summary>
    CommunicationModuleStatusCom1 = 0x01,

    /// <summary>
    /// Состояние модуля связи на COM2
    /// </summary>
    CommunicationModuleStatusCom2 = 0x02,
}

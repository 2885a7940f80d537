using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группа: Энергия от сброса
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 1	Активная энергия, потребленная от сброса по тарифам	0/2	Wai0 - Wai7	DataIndex = 0, 1, 2, 3, 4, 5, 6, 7
/// 3	Сумма реактивной энергии, потребленной от сброса	2	Wri	DataIndex = 9
/// 4	Сумма реактивной энергии, потребленной от сброса	3	Wre	DataIndex = 10
/// 7	Часы/календарь	6	ST	DataIndex = 42
/// 8	Серийный номер счетчика	7	SN	DataIndex = 0xFF
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx07_Group1 : byte
{
    /// <summary>
    /// Активная энергия от сброса по тарифам
    /// </summary>
    EnergyActiveConsumedByTariffs,

    /// <summary>
    /// Сумма реактивной энергии, потребленной от сброса
    /// </summary>
    EnergyReactiveConsumedSum = 0x02,

    /// <summary>
    /// Сумма реактивной энергии, отданной от сброса
    /// </summary>
    EnergyReactiveReleasedSum = 0x03,

    /// <summary>
    /// Часы/календарь
    /// </summary>
    ClockDateTime = 0x06,

    /// <summary>
    /// Серийный номер счетчика
    /// </summary>
    MeterSerialNumer = 0x07,
}

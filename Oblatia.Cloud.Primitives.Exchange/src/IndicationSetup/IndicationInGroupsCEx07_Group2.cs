using System.Text.Json.Serialization;

namespace Oblatia.Cloud.Primitives.Exchange.IndicationSetup;

/// <summary>
/// Группа: Энергия последний
/// Поддерживаемые DLMS объекты ESCLErms.C57_ESCLE_UTIndicationInGroups_v001
/// 1	Активная энергия, потребленная от сброса по тарифам	0/2	Wai0 - Wai7	DataIndex = 0, 1, 2, 3, 4, 5, 6, 7
/// </summary>
[JsonConverter(typeof(JsonStringEnumConverter))]
public enum IndicationInGroupsCEx07_Group2 : byte
{
    /// <summary>
    /// Активная энергия от сброса по тарифам
    /// </summary>
    EnergyActiveConsumedByTariffsLast,
}

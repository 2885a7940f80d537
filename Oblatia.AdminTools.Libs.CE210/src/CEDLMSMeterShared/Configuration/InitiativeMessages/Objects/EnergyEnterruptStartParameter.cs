using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Время и дата последнего отключения электроснабжения" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_START")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_EnergyEnterruptStart")]
public class EnergyEnterruptStartParameter : ObjectsParameter
{
}

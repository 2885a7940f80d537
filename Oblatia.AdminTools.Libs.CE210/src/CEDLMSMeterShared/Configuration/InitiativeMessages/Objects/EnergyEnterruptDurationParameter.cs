using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Длительность последнего отключения электроснабжения" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_DURATION")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_EnergyEnterruptDuration")]
public class EnergyEnterruptDurationParameter : ObjectsParameter
{
}

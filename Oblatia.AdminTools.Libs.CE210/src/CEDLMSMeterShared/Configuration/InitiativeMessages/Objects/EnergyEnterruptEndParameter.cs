using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Время и дата возобновления электроснабжения" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_ENERGY_ENTERRUPT_END")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_EnergyEnterruptEnd")]
public class EnergyEnterruptEndParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Текущее значение фазы A по реактивной экспортированной энергии" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_WRE")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_Wre")]
public class WreParameter : ObjectsParameter
{
}

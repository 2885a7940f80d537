using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Коэффициент и единица измерения текущего значения фазы A по реактивной импортированной энергии" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_WRI_SCALER_UNIT")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_WriScalerUnit")]
public class WriScalerUnitParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Коэффициент и единица измерения текущего значения фазы A по активной импортированной энергии" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_WAI_SCALER_UNIT")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_WaiScalerUnit")]
public class WaiScalerUnitParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Коэффициент и единица измерения текущего значения фазы A по активной экспортированной энергии" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_WAE_SCALER_UNIT")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_WaeScalerUnit")]
public class WaeScalerUnitParameter : ObjectsParameter
{
}

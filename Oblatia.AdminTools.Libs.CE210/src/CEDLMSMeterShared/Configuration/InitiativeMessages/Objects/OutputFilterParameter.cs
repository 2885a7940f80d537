using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Выходной фильтр" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_OUTPUT_FILTER")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_OutputFilter")]
public class OutputFilterParameter : ObjectsParameter
{
}

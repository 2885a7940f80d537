using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Текущее состояние вывода" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_OUTPUT_CURRENT_STATUS")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_OutputCurrentStatus")]
public class OutputCurrentStatusParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Источник события" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_EVENT_SOURCE")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_EventSource")]
public class EventSourceParameter : ObjectsParameter
{
}

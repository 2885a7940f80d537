using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Подробности последней записи в журнале" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_LAST_LOG_ENTRY_DETAILS")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_LastLogEntryDetails")]
public class LastLogEntryDetailsParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Логическое имя объектом" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_LOGICAL_NAME")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_ObjectLogicalName")]
public class ObjectLogicalNameParameter : ObjectsParameter
{
}

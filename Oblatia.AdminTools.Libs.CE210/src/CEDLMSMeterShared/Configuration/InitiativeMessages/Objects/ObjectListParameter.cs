using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Список объектов" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_OBJECT_LIST")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_ObjectList")]
public class ObjectListParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Серийный номер прибора" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_SERIAL_NUMBER")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_SerialNumber")]
public class SerialNumberParameter : ObjectsParameter
{
}

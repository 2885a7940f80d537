using Oblatia.AdminTools.DataModel;
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Objects;

/// <summary>
/// Объект "Тип прибора" к коммуникации в событиях
/// </summary>
[AtLibraryKey("AT_PUSH_OBJECTS_DEVICE_TYPE")]
[AtCaptionLocalizationKey("PUSH_OBJECTS_DeviceType")]
public class DeviceTypeParameter : ObjectsParameter
{
}

using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о срабатывании реле при воздействии постоянного магнитного поля
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAGNETIC_FIELD")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAGNETIC_FIELD")]
public class RelayTrippedByMagneticFieldParameter : OutputMessageParameter
{
}

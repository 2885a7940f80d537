using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о срабатывании реле по превышению максимального тока
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAXIMUM_CURRENT")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_CURRENT")]
public class RelayTrippedByMaximumCurrentParameter : OutputMessageParameter
{
}

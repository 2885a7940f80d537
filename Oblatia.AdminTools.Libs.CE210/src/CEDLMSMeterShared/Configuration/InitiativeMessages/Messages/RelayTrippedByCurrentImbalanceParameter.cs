using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о срабатывании реле по превышению максимально дапустимого небаланса тока
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_CURRENT_IMBALANCE")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_OPERATION_BY_CURRENT_IMBALANCE")]
public class RelayTrippedByCurrentImbalanceParameter : OutputMessageParameter
{
}

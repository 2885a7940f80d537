using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о срабатывании реле по превышению максимиального напряжения
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_MAXIMUM_VOLTAGE")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_MAXIMUM_VOLTAGE")]
public class RelayTrippedByMaximumVoltageParameter : OutputMessageParameter
{
}

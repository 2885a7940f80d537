using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о превышении лимита активной мощности 
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_ACTIVE_POWER_LIMIT_EXCEEDED")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_ACTIVE_POWER_LIMIT_EXCEED")]
public class ActivePowerLimitExceededParameter : OutputMessageParameter
{
}

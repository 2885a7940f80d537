using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о событии в журнале показателей качества сети
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_EVENT_NETWORK_QUALITY_PARAMETERS_LOG_EVENT")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_NETWORK_QUALITY_PARAMETERS_LOG_EVENT")]
public class EventInNetworkQualityParametersLogParameter : OutputMessageParameter
{
}

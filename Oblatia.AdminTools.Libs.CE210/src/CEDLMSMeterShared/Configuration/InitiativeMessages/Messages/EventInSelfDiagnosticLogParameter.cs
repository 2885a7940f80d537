using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;
/// <summary>
/// Сообщение о событии в журнале самодиагностики
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_EVENT_IN_SELF_DIAGNOSTIC_LOG")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_SELF_DIAGNOSTIC_LOG_EVENT")]
public class EventInSelfDiagnosticLogParameter : OutputMessageParameter
{
}

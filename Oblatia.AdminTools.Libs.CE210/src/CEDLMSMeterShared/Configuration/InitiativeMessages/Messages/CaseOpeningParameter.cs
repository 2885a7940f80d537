using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение об отрытии крышки прибора
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_CASE_OPENING")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_CASE_OPEN")]
public class CaseOpeningParameter : OutputMessageParameter
{
}

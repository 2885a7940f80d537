using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о открытии крышки клеммной колодки
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_TERMINAL_COVER_OPENING")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_TERMINAL_COVER_OPEN")]
public class TerminalCoverOpeningParameter : OutputMessageParameter
{
}

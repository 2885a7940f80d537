using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о нарушении электроснабжения
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_VOLTAGE_INTERRUPTION")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION")]
public class VoltageInterruptionParameter : OutputMessageParameter
{
}

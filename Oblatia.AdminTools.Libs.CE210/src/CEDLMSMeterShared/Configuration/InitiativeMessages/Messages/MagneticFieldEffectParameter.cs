using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.Cloud.Primitives.Exchange.InitiativeMessage;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

/// <summary>
/// Сообщение о наличии постоянного магнитного поля
/// </summary>
[AtLibraryKey("AT_PUSH_MESS_MAGNETIC_FIELD_EFFECT")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_MAGNETIC_FIELD_EFFECT")]
public class MagneticFieldEffectParameter : OutputMessageParameter
{
}

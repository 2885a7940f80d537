/*
 * Declares an OutputMessageParameter subclass with no members of its own. It carries only a
 * library key and a caption localization key, and all behaviour comes from the base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_CURRENT_IMBALANCE_LIMIT_EXCEEDED")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_CURRENT_IMBALANCE_LIMIT_EXCEED")]
public class CurrentImbalanceLimitExceeded : OutputMessageParameter
{
}

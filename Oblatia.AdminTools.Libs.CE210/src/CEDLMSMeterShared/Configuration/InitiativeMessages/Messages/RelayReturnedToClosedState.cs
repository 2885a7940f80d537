/*
 * Declares an OutputMessageParameter subclass that adds nothing but a library key attribute and a
 * caption localization key attribute; everything else is inherited.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_RELAY_RETURNED_TO_CLOSED_STATE")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_TO_CLOSED_STATE")]
public class RelayReturnedToClosedState : OutputMessageParameter
{
}

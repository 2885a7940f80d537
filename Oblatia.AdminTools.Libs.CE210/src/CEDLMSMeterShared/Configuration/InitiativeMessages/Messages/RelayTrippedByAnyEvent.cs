/*
 * Declares an empty OutputMessageParameter subclass whose only content is its library key and its
 * caption localization key; all behaviour comes from the base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_ANY_EVENT")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_OPERATION_BY_EVENT_MATRIX")]
public class RelayTrippedByAnyEvent : OutputMessageParameter
{
}

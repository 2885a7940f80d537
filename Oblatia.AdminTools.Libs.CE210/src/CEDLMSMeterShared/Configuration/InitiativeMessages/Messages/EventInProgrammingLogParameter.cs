/*
 * Declares an empty OutputMessageParameter subclass, distinguished from its siblings only by its
 * library key and caption localization key attributes.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_EVENT_IN_PROGRAMMING_LOG")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_THE_PROGRAMMING_LOG_EVENT")]
public class EventInProgrammingLogParameter : OutputMessageParameter
{
}

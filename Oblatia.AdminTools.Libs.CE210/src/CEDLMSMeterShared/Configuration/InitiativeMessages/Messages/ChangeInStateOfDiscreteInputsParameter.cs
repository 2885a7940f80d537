/*
 * Declares an empty OutputMessageParameter subclass. Its only content is a library key attribute
 * and a caption localization key attribute, and everything else is inherited.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_CHANGE_IN_STATE_OF_DISCRETE_INPUTS")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_CHANGE_STATE_DIGITAL_INPUTS")]
public class ChangeInStateOfDiscreteInputsParameter : OutputMessageParameter
{
}

/*
 * Declares an empty OutputMessageParameter subclass that carries just a library key and a caption
 * localization key attribute, leaving all of its behaviour to the base class.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_VOLTAGE_INTERRUPTION_FOR_MORE_10_HOURS")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_VOLTAGE_INTERRUPTION_MORE_10_HOURS")]
public class VoltageInterruptionForMoreThan10Hours : OutputMessageParameter
{
}

/*
 * Declares an OutputMessageParameter subclass with an empty body. Only its library key attribute
 * and caption localization key attribute set it apart, and its behaviour is inherited.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;
using Oblatia.AdminTools.DataModel.UISupport.Configuration;
using Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.Device;
using Oblatia.Hes.Exchanger.Core;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.Configuration.InitiativeMessages.Messages;

[AtLibraryKey("AT_PUSH_MESS_RELAY_TRIPPED_BY_EXCESS_TEMPERATURE")]
[AtCaptionLocalizationKey("INITIATIVE_MESSAGE_RELAY_OPERATION_AT_TEMPERATURE_EXCEEDED")]
public class RelayTrippedByExcessTemperatureParameter : OutputMessageParameter
{
}

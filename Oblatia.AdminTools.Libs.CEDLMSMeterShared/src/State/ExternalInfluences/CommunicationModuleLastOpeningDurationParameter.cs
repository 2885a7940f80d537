/*
 * Communication module last-opening-duration parameter whose attributes give library, state and
 * caption keys; behaviour is inherited from LastOpeningDurationParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_COMMUNICATION_MODULE_OPENING_LAST_DURATION")]
[AtMeta<string>("HES_STATE_KEY", "ST_COMMUNICATION_MODULE_LAST_OPENING_DURATION")]
[AtCaptionLocalizationKey("AT_COMMUNICATION_MODULE_OPENING_LAST_DURATION_CAPTION")]
public class CommunicationModuleLastOpeningDurationParameter() : LastOpeningDurationParameterCommon()
{
}

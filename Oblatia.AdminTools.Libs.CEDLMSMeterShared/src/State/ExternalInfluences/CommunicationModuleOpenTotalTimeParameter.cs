/*
 * Communication module open total time, formatted from seconds and failure-marked by
 * OpenTotalTimeParameterCommon; only the attribute keys differ.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_COMMUNICATION_MODULE_OPEN_TOTAL_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_COMMUNICATION_MODULE_OPEN_TOTAL_TIME")]
[AtCaptionLocalizationKey("AT_COMMUNICATION_MODULE_OPEN_TOTAL_TIME_CAPTION")]
public class CommunicationModuleOpenTotalTimeParameter() : OpenTotalTimeParameterCommon()
{
}

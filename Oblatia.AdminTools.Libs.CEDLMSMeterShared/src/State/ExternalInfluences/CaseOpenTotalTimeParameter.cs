/*
 * Case open total time parameter; seconds-to-text formatting and failure marking come from
 * OpenTotalTimeParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_CASE_OPEN_TOTAL_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_CASE_OPEN_TOTAL_TIME")]
[AtCaptionLocalizationKey("AT_CASE_OPEN_TOTAL_TIME_CAPTION")]
public class CaseOpenTotalTimeParameter() : OpenTotalTimeParameterCommon()
{
}

/*
 * Terminal cover open total time, whose seconds-to-text formatting and failure handling come from
 * OpenTotalTimeParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_OPEN_TOTAL_TIME")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_OPEN_TOTAL_TIME")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_OPEN_TOTAL_TIME_CAPTION")]
public class TerminalCoverOpenTotalTimeParameter() : OpenTotalTimeParameterCommon()
{
}

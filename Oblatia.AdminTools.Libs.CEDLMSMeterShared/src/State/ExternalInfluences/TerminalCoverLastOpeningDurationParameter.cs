/*
 * Terminal cover last-opening-duration parameter with no members of its own, inheriting everything
 * from LastOpeningDurationParameterCommon.
 */
using Oblatia.AdminTools.Libs.CEDevice.Attrubutes;

namespace Oblatia.AdminTools.Libs.CEDLMSMeterShared.State.ExternalInfluences;

[AtLibraryKey("AT_TERMINAL_COVER_OPENING_LAST_DURATION")]
[AtMeta<string>("HES_STATE_KEY", "ST_TERMINAL_COVER_LAST_OPENING_DURATION")]
[AtCaptionLocalizationKey("AT_TERMINAL_COVER_OPENING_LAST_DURATION_CAPTION")]
public class TerminalCoverLastOpeningDurationParameter() : LastOpeningDurationParameterCommon()
{
}
